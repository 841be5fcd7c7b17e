/*
 * Calls LoginManager directly rather than through pages, covering LoginClient and LoginUser
 * outcomes that the page tests do not reach. Each call runs on the phone's main thread through
 * Run. A queued answer is what the sign-in prompt returns: either "cancel" or an account id and
 * email. Between calls, the Store is edited to turn one outcome into another.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Belvevel.Models.Security;
using Belvevel.Security;
using Xunit;

namespace Belvevel.Tests
{
    public class LoginManagerTests
    {
        // Runs a login on the phone's main thread, answering its sign-in prompt (if any) with account.
        static LoginActionStatus Run(RunningApp app, Func<LoginManager, Task<LoginActionStatus>> login, string account = null)
        {
            if (account != null)
                app.Phone.Answers.Enqueue(account);
            // status starts as Error and is replaced by the login's result once the awaited call
            // completes inside Phone.Run.
            LoginActionStatus status = LoginActionStatus.Error;
            app.Phone.Run(async () => status = await login(App.LoginManager));
            return status;
        }

        // Facebook's and Apple's Canceled, Success and UserNotRegistered: SignInTests.LogInWithASocialAccount.
        [Fact]
        public void LoginClientWithAzureActiveDirectory()
        {
            const LoginProvider provider = LoginProvider.AzureActiveDirectory;
            using var app = new RunningApp();
            LoginActionStatus LogIn(string account)
            {
                var status = Run(app, m => m.LoginClient(provider), account);
                // Each attempt is followed by a social logout, so the next one starts without a
                // signed-in account.
                app.Phone.Run(async () => await App.LoginManager.LogoutClientSocial());
                return status;
            }
            Assert.Equal(LoginActionStatus.Canceled, LogIn("cancel"));
            Assert.Equal(LoginActionStatus.UserNotRegistered, LogIn("x-1 nia@example.com"));
            // Disabling Ada's client record turns the same account from a success into
            // UserDisabled.
            app.Store.Clients.Single(c => c.Id == "c-ada").Enabled = false;
            Assert.Equal(LoginActionStatus.UserDisabled, LogIn("aad-2002 ada@example.com"));
            // Ada is also a staff user: without her client record the service signs her in but has no client.
            app.Store.Clients.RemoveAll(c => c.Id == "c-ada");
            Assert.Equal(LoginActionStatus.UserNotRegistered, LogIn("aad-2002 ada@example.com"));
        }

        [Fact]
        public void LoginClientWithEmailAndPassword()
        {
            using var app = new RunningApp();
            LoginActionStatus LogIn(string email, string password) =>
                Run(app, m => m.LoginClient(LoginProvider.Custom, new UserLoginInfo(email, password)));
            // Success, UserDisabled and PasswordReset through the login page: StartTests and SignInTests.
            Assert.Equal(LoginActionStatus.Error, LogIn("pia@example.com", "pia-pass-1"));
            // An empty email and password make the manager report Canceled rather than Error.
            Assert.Equal(LoginActionStatus.Canceled, LogIn("", ""));
        }

        [Fact]
        public void LoginUserWithAzureActiveDirectory()
        {
            using var app = new RunningApp();
            LoginActionStatus LogIn(string account) => Run(app, m => m.LoginUser(LoginProvider.AzureActiveDirectory), account);
            Assert.Equal(LoginActionStatus.Canceled, LogIn("cancel"));
            // An account with no matching staff user gives UserNotRegistered.
            Assert.Equal(LoginActionStatus.UserNotRegistered, LogIn("fb-1001 fay@example.com"));
            app.Store.Users.Single(u => u.Id == "u-ada").Enabled = false;
            Assert.Equal(LoginActionStatus.UserDisabled, LogIn("aad-2002 ada@example.com"));
            // A disabled staff user is not kept as CurrentUser.
            Assert.Null(App.LoginManager.CurrentUser);
        }
    }
}
