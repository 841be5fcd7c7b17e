/*
 * Validates a sign-up form and registers the client through the login manager. The client
 * registers with a password, or, when a completed social login is waiting, as that social
 * identity. The constructor prefills the email and names from the social context. The status the
 * manager returns chooses the message, and both Pending and Success return to the login page.
 */
using System;
using System.Threading.Tasks;
using Belvevel.Properties;
using Belvevel.Security;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Belvevel.ViewModels.Login
{
    /// <summary>
    /// Registers a new client. After a social login the API did not know, the client registers
    /// that identity and needs no password.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class SignUpPageViewModel : LoginViewModel
    {
        private const string SignUpTitle = "Sign Up";
        private readonly ILoginContext socialLoginContext;
        private string firstName;
        private string lastName;
        private string password;
        private string confirmPassword;

        public SignUpPageViewModel()
        {
            // Only a completed login through a provider other than Custom counts; otherwise
            // socialLoginContext stays null and a password is required.
            if (App.LoginManager.LoginProvider != LoginProvider.Custom && App.LoginManager.SocialLoginContext?.IsCompleted == true)
            {
                socialLoginContext = App.LoginManager.SocialLoginContext;
                // Set through the property so that the email check runs and IsInvalidEmail
                // reflects the social email. The names are written straight to the fields and skip
                // notification, which nothing receives before the page binds.
                Email = socialLoginContext.Email;
                firstName = socialLoginContext.FirstName;
                lastName = socialLoginContext.LastName;
            }

            SignUpCommand = new Command(async obj => await SignUpClicked(obj));
            LoginCommand = new Command(async obj => await Application.Current.MainPage.Navigation.PopAsync());
        }

        public string FirstName { get => firstName; set { firstName = value; OnPropertyChanged(); } }

        public string LastName { get => lastName; set { lastName = value; OnPropertyChanged(); } }

        public string Password { get => password; set { password = value; OnPropertyChanged(); } }

        public string ConfirmPassword { get => confirmPassword; set { confirmPassword = value; OnPropertyChanged(); } }

        /// <summary>
        /// False when signing up a social identity, which logs in without a password.
        /// </summary>
        public bool IsPasswordNeeded => socialLoginContext == null;

        public Command SignUpCommand { get; set; }

        /// <summary>
        /// Goes back to the login page.
        /// </summary>
        public Command LoginCommand { get; set; }

        private async Task SignUpClicked(object obj)
        {
            // Names must hold non-whitespace text and the email must be well-formed. The password
            // pair is checked only when IsPasswordNeeded, and it is compared untrimmed.
            if (string.IsNullOrWhiteSpace(FirstName) || string.IsNullOrWhiteSpace(LastName) || IsInvalidEmail
                || (IsPasswordNeeded && (string.IsNullOrWhiteSpace(Password) || Password != ConfirmPassword)))
            {
                await App.DisplayAlert(SignUpTitle, "Enter your first and last name, a valid email and the same password twice.", Resources.OK);
                return;
            }

            App.ShowLoading("", true);
            try
            {
                // Stored as the login page sends it: email trimmed and lower-cased, password trimmed.
                var email = Email.Trim().ToLower();
                // The social path passes no password. For example, after a completed social login
                // with a valid email and names, RegisterClientSocial is called even when the
                // password boxes are empty.
                var status = IsPasswordNeeded
                    ? await App.LoginManager.RegisterClient(email, FirstName.Trim(), LastName.Trim(), Password.Trim())
                    : await App.LoginManager.RegisterClientSocial(email, FirstName.Trim(), LastName.Trim());
                // Any status other than Pending or Success leaves the user on the page with a
                // generic error.
                switch (status)
                {
                    case LoginActionStatus.Pending:
                        await App.DisplayAlert(SignUpTitle, "Your account has been created and awaits approval. You can log in once it is approved.", Resources.OK);
                        // Both success cases pop back to the login page, where the user then signs
                        // in.
                        await Application.Current.MainPage.Navigation.PopAsync();
                        break;
                    case LoginActionStatus.Success:
                        await App.DisplayAlert(SignUpTitle, "Your account is ready. Please log in.", Resources.OK);
                        await Application.Current.MainPage.Navigation.PopAsync();
                        break;
                    default:
                        await App.DisplayAlert(Resources.Error, Resources.SomethingWentWrong, Resources.OK);
                        break;
                }
            }
            catch (Exception exc)
            {
                // A refused sign-up (e.g. an email already taken) carries the API's message.
                await App.DisplayAlert(Resources.Error, exc.Message, Resources.OK);
            }
            finally
            {
                App.HideLoading();
            }
        }
    }
}
