/*
 * Checks the email held by the base class, asks the REST service to send a temporary password to
 * it, reports the result, and returns to the previous page on success.
 */
using System;
using System.Threading.Tasks;
using Belvevel.Properties;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Belvevel.ViewModels.Login
{
    /// <summary>
    /// Asks the API to mail a temporary password to the entered email.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ForgotPasswordPageViewModel : LoginViewModel
    {
        private const string ForgotPasswordTitle = "Forgot Password";

        public ForgotPasswordPageViewModel()
        {
            SendCommand = new Command(async obj => await SendClicked(obj));
            // Pops the page without sending anything.
            LoginCommand = new Command(async obj => await Application.Current.MainPage.Navigation.PopAsync());
        }

        public Command SendCommand { get; set; }

        /// <summary>
        /// Goes back to the login page.
        /// </summary>
        public Command LoginCommand { get; set; }

        private async Task SendClicked(object obj)
        {
            // IsInvalidEmail starts true and is recomputed on each Email change, so an untouched
            // field is refused here.
            if (IsInvalidEmail)
            {
                await App.DisplayAlert(ForgotPasswordTitle, "Enter the email you signed up with.", Resources.OK);
                return;
            }

            App.ShowLoading("", true);
            try
            {
                // Trimmed and lower-cased, the same form sign-up stores, so typed case and
                // surrounding spaces do not matter.
                var email = Email.Trim().ToLower();
                await BelvevelRestService.ForgotPassword(email);
                await App.DisplayAlert(ForgotPasswordTitle, "A temporary password has been sent to " + email + ". Log in with it to set a new password.", Resources.OK);
                // Pops only after the alert is closed; on failure the user stays on the page to
                // retry.
                await Application.Current.MainPage.Navigation.PopAsync();
            }
            catch (Exception exc)
            {
                await App.DisplayAlert(Resources.Error, exc.Message, Resources.OK);
            }
            finally
            {
                App.HideLoading();
            }
        }
    }
}
