using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Belvevel.Tests
{
    /// <summary>
    /// Test-only platform services and system resources, so Xamarin.Forms types that ask for them (Application) can be built.
    /// </summary>
    class FormsStub : IPlatformServices, ISystemResourcesProvider
    {
        /// Sets the stub unless platform services are already set.
        public static void Init()
        {
            try { _ = Device.PlatformServices; }
            catch (InvalidOperationException)
            {
                Device.PlatformServices = new FormsStub();
                DependencyService.Register<ISystemResourcesProvider, FormsStub>();
            }
        }

        public bool IsInvokeRequired => false;
        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;
        public string RuntimePlatform => "Test";
        public void BeginInvokeOnMainThread(Action action) => action();
        // The head holds the [assembly: Dependency] services; DependencyService reads these once per process.
        public Assembly[] GetAssemblies() => new[] { typeof(Belvevel.Droid.MainActivity).Assembly };
        public Ticker CreateTicker() => throw new NotSupportedException();
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
    }
}
