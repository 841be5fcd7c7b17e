/*
 * Covers the login page's ways in: email and password, the Facebook and Apple social buttons,
 * Azure Active Directory for staff, sign-up, forgotten password and password reset. Each test
 * starts a fresh RunningApp and queues answers for social prompts before tapping. It then checks
 * the phone's screen title, its log of alerts and the Store the API writes to. Alert builds a
 * logged alert line from the app's Resources, so expected texts follow the app's own strings.
 */
using System.Linq;
using Belvevel.Models;
using Belvevel.Properties;
using Belvevel.Security;
using Xunit;

namespace Belvevel.Tests
{
    public class SignInTests
    {
        /// <summary>
        /// The social buttons' screen labels, passed as theory data.
        /// </summary>
        const string Facebook = "\\uE735", Apple = "\\uE706";

        /// <summary>
        /// Alerts are logged as title, message and the OK button's text in brackets.
        /// </summary>
        static string Alert(string title, string message) => $"[alert] {title}: {message} [{Resources.OK}]";

        // An approved client reaching the profile: StartTests.AnApprovedClientLogsInToTheProfile.
        [Theory]
        [InlineData("ann@example.com", "wrong", "== LoginPage", "[alert] Error: Unauthorized")]
        [InlineData("ann@example.com", "", "== LoginPage", "2. [Password]\n3. <LOG IN>")]
        [InlineData("dan@example.com", "dan-pass-1", "== LoginPage", "[alert] Login: You are not authorized.")]
        [InlineData("rex@example.com", "temp-1234", "== ResetPasswordPage", "[Current Password]")]
        public void LogInWithEmailAndPassword(string email, string password, string page, string seen)
        {
            // A wrong password alerts Unauthorized, an empty one stays on the page without an
            // alert, an account not allowed in alerts that it is not authorized, and a temporary
            // password opens ResetPasswordPage.
            using var app = new RunningApp();
            app.LogIn(email, password);
            Assert.StartsWith(page, app.Phone.Screen());
            // seen is looked for both on the screen and at the start of a log line, since some
            // cases show it and others alert it.
            Assert.True(app.Phone.Screen().Contains(seen) || app.Phone.Log.Any(l => l.StartsWith(seen)), app.Phone.Screen());
            // An empty field keeps LOG IN from running at all: no alert.
            Assert.Equal(seen.StartsWith("[alert]"), app.Phone.Log.Any(l => l.StartsWith("[alert]")));
        }

        [Theory]
        [InlineData(Facebook)]
        [InlineData(Apple)]
        public void LogInWithASocialAccount(string button)
        {
            using var app = new RunningApp();
            // The "cancel" answer makes the prompt report cancellation, which shows the
            // ActionCancelled alert.
            app.Phone.Answers.Enqueue("cancel");
            app.Tap(button);
            Assert.Contains(Alert(Resources.Login, Resources.ActionCancelled), app.Phone.Log);

            // The answer gives an account id, email and display name; a registered account goes
            // straight to HomePage showing that name.
            app.Phone.Answers.Enqueue("fb-1001 fay@example.com Fay Facebook");
            app.Tap(button);
            Assert.StartsWith("== HomePage", app.Phone.Screen());
            Assert.True(app.Shows("Fay Facebook"));

            app.Tap(@"<\uE72E>");
            app.Tap("Logout");
            // An unknown account opens SignUpPage with the email from the prompt filled in.
            app.Phone.Answers.Enqueue("fb-9999 nia@example.com Nia New");
            app.Tap(button);
            Assert.StartsWith("== SignUpPage", app.Phone.Screen());
            Assert.True(app.Shows("[Email] nia@example.com"));
        }

        [Fact]
        public void AzureActiveDirectoryLogsInTheStaffUser()
        {
            using var app = new RunningApp();
            // The manager is read once, so both calls go to the same instance.
            var manager = App.LoginManager;
            LoginActionStatus client = default, user = default;
            // One answer is queued per call, since each login opens its own prompt.
            app.Phone.Answers.Enqueue("aad-2002 ada@example.com Ada Azure");
            app.Phone.Answers.Enqueue("aad-2002 ada@example.com Ada Azure");
            app.Phone.Run(async () =>
            {
                client = await manager.LoginClient(LoginProvider.AzureActiveDirectory);
                user = await manager.LoginUser(LoginProvider.AzureActiveDirectory);
            });
            Assert.Equal((LoginActionStatus.Success, LoginActionStatus.Success), (client, user));
            Assert.IsType<AADLoginContext>(manager.SocialLoginContext);
            Assert.Equal("u-ada", manager.CurrentUser.Id);
            // The staff login leaves a token in the Store issued for u-ada.
            Assert.Contains(app.Store.Tokens.Values, s => s.UserId == "u-ada");
        }

        [Fact]
        public void SignUpRegistersAPendingClient()
        {
            using var app = new RunningApp();
            void SignUp(string email)
            {
                app.Tap("<SIGN UP>");
                app.Type("[First Name]", "Nia");
                app.Type("[Last Name]", "New");
                app.Type("[Email]", email);
                app.Type("[Password]", "nia-pass-1");
                app.Type("[Confirm Password]", "nia-pass-1");
                app.Tap("<SIGN UP>");
            }
            // The mixed-case email is stored lower-cased; the new client is Pending, keeps the
            // password and has first and last name joined.
            SignUp("Nia@Example.com");
            Assert.Contains(app.Phone.Log, l => l.StartsWith("[alert] Sign Up:") && l.Contains("awaits approval"));
            var nia = app.Store.Clients.Single(c => c.Email == "nia@example.com");
            Assert.Equal((AccountStatus.Pending, "nia-pass-1", "Nia New"), (nia.Status, nia.Password, nia.Name));

            // A second sign-up with an existing email is refused with the API's message and stays
            // on SignUpPage.
            SignUp("ann@example.com");
            Assert.Contains(Alert(Resources.Error, "The email ann@example.com is already registered."), app.Phone.Log);
            Assert.StartsWith("== SignUpPage", app.Phone.Screen());
        }

        [Fact]
        public void ForgotPasswordMailsATemporaryPassword()
        {
            using var app = new RunningApp();
            app.Tap("<FORGOT PASSWORD?>");
            app.Type("[Email]", "ben@example.com");
            app.Tap("<SEND>");
            var ben = app.Store.Clients.Single(c => c.Id == "c-ben");
            var mail = app.Store.Outbox.Single();
            Assert.Equal("ben@example.com", mail.ToAddresses.Single());
            // The mail body ends with the new password, which has replaced the old one in the
            // Store.
            Assert.EndsWith(ben.Password, mail.Body);
            Assert.NotEqual("ben-pass-1", ben.Password);
            Assert.StartsWith("== LoginPage", app.Phone.Screen());
        }

        [Fact]
        public void ResetPasswordSetsTheNewPassword()
        {
            using var app = new RunningApp();
            app.LogIn("rex@example.com", "temp-1234");
            app.Type("[Current Password]", "temp-1234");
            app.Type("[New Password]", "rex-new-1");
            app.Type("[Confirm Password]", "rex-new-1");
            // After the reset the app returns to LoginPage, and the new password is the one that
            // logs in.
            app.Tap("<RESET PASSWORD>");
            Assert.StartsWith("== LoginPage", app.Phone.Screen());

            app.LogIn("rex@example.com", "rex-new-1");
            Assert.StartsWith("== HomePage", app.Phone.Screen());
            Assert.True(app.Shows("Rex Reset"));
        }
    }
}
