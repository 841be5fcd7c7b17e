using System;
using System.Linq;
using System.Threading.Tasks;
using Belvevel.AppLayout.Views;
using Belvevel.Models.Security;
using Belvevel.Security;
using Belvevel.Properties;
using Belvevel.Views.Forms;
using Belvevel.Views.Login;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Belvevel.ViewModels.Forms;

namespace Belvevel.ViewModels.Login
{
    [Preserve(AllMembers = true)]
    public class LoginPageViewModel : LoginViewModel
    {
        private string password;
        /// <summary>
        /// Starts true to match both fields being empty, so the login command begins disabled.
        /// </summary>
        bool _isReadOnly = true;
        public LoginPageViewModel()
        {
            // commands
            LoginCommand = new Command(async obj => await LoginClicked(obj), CanExecuteLoginCommand);
            SignUpCommand = new Command(async obj => await SignUpClicked(obj));
            ForgotPasswordCommand = new Command(ForgotPasswordClicked);
            SocialMediaLoginCommand = new Command(async obj => await SocialLogin(obj));
            AppleLoginCommand = new Command(async obj => await AppleLogin(obj));
        }

        /// <summary>
        /// Gets login page object
        /// </summary>
        public LoginPage LoginPage => (LoginPage)Application.Current.MainPage.Navigation.NavigationStack.FirstOrDefault();

        /// <summary>
        /// Gets or sets the user email
        /// </summary>
        public override string Email
        {
            get => base.Email;
            set
            {
                base.Email = value;
                // Any edit to email or password recomputes IsReadOnly, and through it whether the
                // login command can run.
                IsReadOnly = IsViewInvalid;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the user password
        /// </summary>
        public string Password
        {
            get => password;
            set
            {
                if (password == value)
                {
                    return;
                }

                password = value;
                IsReadOnly = IsViewInvalid;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Determines whether any login criteria is not met
        /// </summary>
        public bool IsViewInvalid => string.IsNullOrEmpty(password) || string.IsNullOrEmpty(Email);

        /// <summary>
        /// Gets or sets the background image path
        /// </summary>
        public string BackgroundImagePath { get; set; }

        public bool IsReadOnly
        {
            get => _isReadOnly;
            set
            {
                if (_isReadOnly == value)
                {
                    return;
                }

                _isReadOnly = value;
                // Buttons bound to LoginCommand only re-query CanExecute when told, so without
                // this call they keep their old enabled state.
                LoginCommand.ChangeCanExecute();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the login command object
        /// </summary>
        public Command LoginCommand { get; set; }

        /// <summary>
        /// Gets the sign up command object
        /// </summary>
        public Command SignUpCommand { get; set; }

        /// <summary>
        /// Gets the forgot password command object
        /// </summary>
        public Command ForgotPasswordCommand { get; set; }

        /// <summary>
        /// Gets the social media login command object
        /// </summary>
        public Command SocialMediaLoginCommand { get; set; }
        
        /// <summary>
        /// Gets the apple login command object
        /// </summary>
        public Command AppleLoginCommand { get; set; }
        
        /// <summary>
        /// Determines whether login command can be executed
        /// </summary>
        /// <param name="arg">argument object</param>
        /// <returns>allowed or not</returns>
        private bool CanExecuteLoginCommand(object arg)
        {
            return !IsReadOnly;
        }

        /// <summary>
        /// Invokes on login click
        /// </summary>
        /// <param name="obj">The event data</param>
        private async Task LoginClicked(object obj)
        {
            // The command is not awaited by its caller, so the returned status only goes to this
            // local and has no further effect.
            obj = await this.LoginClientSocial(LoginProvider.Custom);
        }

        /// <summary>
        /// Invokes on sign up click
        /// </summary>
        /// <param name="obj">The event data</param>
        private async Task SignUpClicked(object obj)
        {
            await Application.Current.MainPage.Navigation.PushAsync(new SignUpPage());
        }

        /// <summary>
        /// Invokes on forgot password click
        /// </summary>
        /// <param name="obj">The event data</param>
        private async void ForgotPasswordClicked(object obj)
        {
            await Application.Current.MainPage.Navigation.PushAsync(new ForgotPasswordPage());
        }

        /// <summary>
        /// Invokes on facebook click
        /// </summary>
        /// <param name="obj">The event data</param>
        private async Task SocialLogin(object obj)
        {
            obj = await this.LoginClientSocial(LoginProvider.Facebook);
        }

        /// <summary>
        /// Invokes on apple click
        /// </summary>
        /// <param name="obj">The event data</param>
        private async Task AppleLogin(object obj)
        {
            obj = await this.LoginClientSocial(LoginProvider.Apple);
        }

        /// <summary>
        /// Login the client with the specific provider
        /// </summary>
        /// <param name="provider">login provider</param>
        private async Task<LoginActionStatus> LoginClientSocial(LoginProvider provider)
        {
            // Returned as Canceled when validation fails, before any login attempt is made.
            LoginActionStatus actionStatus = LoginActionStatus.Canceled;

            if (provider == LoginProvider.Custom)
            {
                // Only email/password login checks the fields here; social providers pass whatever
                // Email and Password hold, possibly null.
                if (string.IsNullOrEmpty(Email) || string.IsNullOrEmpty(Password) || IsInvalidEmail)
                {
                    await App.DisplayAlert(Resources.Login, Resources.NotAuthorized, Resources.OK);
                    return actionStatus;
                }
            }

            App.ShowLoading("", true);
            try
            {
                // Email is trimmed and lower-cased and the password only trimmed; the
                // null-conditionals keep empty fields for social logins from throwing.
                actionStatus = await App.LoginManager.LoginClient(provider, new UserLoginInfo(Email?.Trim().ToLower(), Password?.Trim()));
                switch (actionStatus)
                {
                    case LoginActionStatus.Success:
                        // LoginPage is read from the first entry of this same stack, so this only
                        // replaces the login page while the login page sits at the bottom of the
                        // stack.
                        var navigation = Application.Current.MainPage.Navigation;
                        // The home page is inserted beneath the login page before the pop, so the
                        // stack is never empty and the pop reveals the home page instead of
                        // returning to a previous page.
                        navigation.InsertPageBefore(new HomePage(App.HomePageTemplate), LoginPage);
                        await navigation.PopAsync();
                        break;
                    // Onboarding, Pending and Error leave the login page as it is, with no
                    // message.
                    case LoginActionStatus.Onboarding:
                        break;
                    case LoginActionStatus.Pending:
                        break;
                    case LoginActionStatus.PasswordReset:
                       await Application.Current.MainPage.Navigation.PushAsync(new ResetPasswordPage());
                        break;
                    case LoginActionStatus.UserNotRegistered:
                        // SIGN UP USER
                        await Application.Current.MainPage.Navigation.PushAsync(new SignUpPage());
                        break;
                    case LoginActionStatus.UserDisabled:
                        await App.DisplayAlert(Resources.Login, Resources.NotAuthorized, Resources.OK);
                        break;
                    // Canceled comes from the login manager, not from the early validation return,
                    // which shows NotAuthorized instead.
                    case LoginActionStatus.Canceled:
                        await App.DisplayAlert(Resources.Login, Resources.ActionCancelled, Resources.OK);
                        break;
                    case LoginActionStatus.Error:
                        break;
                }
            }
            catch (Exception exc)
            {
                await App.DisplayAlert(Resources.Error, exc.Message, Resources.OK);
            }
            finally
            {
                // Runs on every path out of the try, including after an exception, so the loading
                // overlay never stays up.
                App.HideLoading();
            }
            return actionStatus;
        }
    }
}
