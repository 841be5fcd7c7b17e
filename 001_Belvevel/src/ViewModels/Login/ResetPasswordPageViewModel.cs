/*
 * Collects the current password and a new one entered twice, sends them with the current client's
 * id to the REST service, and returns to the login page once the change succeeds.
 */
using System;
using System.Threading.Tasks;
using Belvevel.Properties;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Belvevel.ViewModels.Login
{
    /// <summary>
    /// Replaces the temporary password of the client just logged in (status PasswordReset).
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ResetPasswordPageViewModel : BaseViewModel
    {
        private const string ResetPasswordTitle = "Reset Password";
        private string currentPassword;
        private string newPassword;
        private string confirmPassword;

        public ResetPasswordPageViewModel()
        {
            ResetCommand = new Command(async obj => await ResetClicked(obj));
            // Leaves without changing anything.
            LoginCommand = new Command(async obj => await Application.Current.MainPage.Navigation.PopAsync());
        }

        public string CurrentPassword { get => currentPassword; set { currentPassword = value; OnPropertyChanged(); } }

        public string NewPassword { get => newPassword; set { newPassword = value; OnPropertyChanged(); } }

        public string ConfirmPassword { get => confirmPassword; set { confirmPassword = value; OnPropertyChanged(); } }

        public Command ResetCommand { get; set; }

        /// <summary>
        /// Goes back to the login page.
        /// </summary>
        public Command LoginCommand { get; set; }

        private async Task ResetClicked(object obj)
        {
            // The new password must match its confirmation exactly, before trimming. For example,
            // "abc " and "abc" are refused here, even though both would be sent as "abc".
            if (string.IsNullOrWhiteSpace(CurrentPassword) || string.IsNullOrWhiteSpace(NewPassword) || NewPassword != ConfirmPassword)
            {
                await App.DisplayAlert(ResetPasswordTitle, "Enter your current password and the same new password twice.", Resources.OK);
                return;
            }

            // The overlay covers the call and its alerts; finally hides it whether the call
            // succeeds or throws.
            App.ShowLoading("", true);
            try
            {
                // The login that led here left the client in CurrentClient.
                await BelvevelRestService.ResetPassword(App.LoginManager.CurrentClient.Id, CurrentPassword.Trim(), NewPassword.Trim());
                await App.DisplayAlert(ResetPasswordTitle, "Your password has been changed. Log in with your new password.", Resources.OK);
                // The page is popped only on success; after an error it stays open so the fields
                // can be corrected.
                await Application.Current.MainPage.Navigation.PopAsync();
            }
            catch (Exception exc)
            {
                // Failures from the service are shown with their own message.
                await App.DisplayAlert(Resources.Error, exc.Message, Resources.OK);
            }
            finally
            {
                App.HideLoading();
            }
        }
    }
}
