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
            LoginActionStatus status = LoginActionStatus.Error;
            app.Phone.Run(async () => status = await login(App.LoginManager));
            return status;
        }

        [Theory]
        [InlineData(LoginProvider.Facebook)]
        [InlineData(LoginProvider.Apple)]
        [InlineData(LoginProvider.AzureActiveDirectory)]
        public void LoginClientWithASocialProvider(LoginProvider provider)
        {
            using var app = new RunningApp();
            LoginActionStatus LogIn(string account)
            {
                var status = Run(app, m => m.LoginClient(provider), account);
                app.Phone.Run(async () => await App.LoginManager.LogoutClientSocial());
                return status;
            }
            Assert.Equal(LoginActionStatus.Canceled, LogIn("cancel"));
            Assert.Equal(LoginActionStatus.UserNotRegistered, LogIn("x-1 nia@example.com"));
            Assert.Equal(LoginActionStatus.Success, LogIn("fb-1001 fay@example.com"));
            app.Store.Clients.Single(c => c.Id == "c-fay").Enabled = false;
            Assert.Equal(LoginActionStatus.UserDisabled, LogIn("fb-1001 fay@example.com"));
        }

        [Fact]
        public void LoginClientWithEmailAndPassword()
        {
            using var app = new RunningApp();
            LoginActionStatus LogIn(string email, string password) =>
                Run(app, m => m.LoginClient(LoginProvider.Custom, new UserLoginInfo(email, password)));
            Assert.Equal(LoginActionStatus.Success, LogIn("ann@example.com", "ann-pass-1"));
            Assert.Equal(LoginActionStatus.UserDisabled, LogIn("dan@example.com", "dan-pass-1"));
            Assert.Equal(LoginActionStatus.PasswordReset, LogIn("rex@example.com", "temp-1234"));
            Assert.Equal("c-rex", App.LoginManager.CurrentClient.Id);
            Assert.Equal(LoginActionStatus.Error, LogIn("pia@example.com", "pia-pass-1"));
            Assert.Equal(LoginActionStatus.Canceled, LogIn("", ""));
        }

        [Fact]
        public void LoginUserWithAzureActiveDirectory()
        {
            using var app = new RunningApp();
            LoginActionStatus LogIn(string account) => Run(app, m => m.LoginUser(LoginProvider.AzureActiveDirectory), account);
            Assert.Equal(LoginActionStatus.Canceled, LogIn("cancel"));
            Assert.Equal(LoginActionStatus.UserNotRegistered, LogIn("fb-1001 fay@example.com"));
            Assert.Equal(LoginActionStatus.Success, LogIn("aad-2002 ada@example.com"));
            Assert.Equal("u-ada", App.LoginManager.CurrentUser.Id);
            app.Store.Users.Single(u => u.Id == "u-ada").Enabled = false;
            Assert.Equal(LoginActionStatus.UserDisabled, LogIn("aad-2002 ada@example.com"));
            Assert.Null(App.LoginManager.CurrentUser);
        }
    }
}
