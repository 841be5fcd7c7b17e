// Stand-in for Acr.UserDialogs: UserDialogs.Instance with ConfirmAsync, Toast and the loading
// indicator. The default instance writes to the console and answers confirms with ConfirmAnswer;
// the device stand-in sets its own instance.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null);
        IDisposable Toast(string title, TimeSpan? dismissTimer = null);
        void ShowLoading(string title = null, MaskType? maskType = null);
        void HideLoading();
    }

    public enum MaskType { Black, Clear, Gradient, None }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new ConsoleDialogs();

        // What the default instance's ConfirmAsync answers.
        public static bool ConfirmAnswer { get; set; }

        class ConsoleDialogs : IUserDialogs
        {
            public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null)
            {
                Console.WriteLine($"[confirm] {message} -> {(ConfirmAnswer ? "yes" : "no")}");
                return Task.FromResult(ConfirmAnswer);
            }

            public IDisposable Toast(string title, TimeSpan? dismissTimer = null)
            {
                Console.WriteLine($"[toast] {title}");
                return new CancellationTokenSource();
            }

            public void ShowLoading(string title = null, MaskType? maskType = null) => Console.WriteLine($"[loading] {title}");

            public void HideLoading() { }
        }
    }
}
