/*
 * Starts the app through RunningApp and checks the phone's screen: the login page at launch, and
 * the home page with the client's name after logging in.
 */
using Belvevel.Views.Login;
using Xunit;

namespace Belvevel.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheLauncherActivityOpensTheLoginPage()
        {
            using var app = new RunningApp();
            Assert.IsType<LoginPage>(app.Phone.CurrentPage);
            Assert.True(app.Shows("[Email]") && app.Shows("<LOG IN>"));
        }

        [Fact]
        public void AnApprovedClientLogsInToTheProfile()
        {
            using var app = new RunningApp();
            app.LogIn("ann@example.com", "ann-pass-1");
            // If this fails, the message carries the phone's log and a dump of its screen.
            Assert.True(app.Phone.Screen().StartsWith("== HomePage"), string.Join("\n", app.Phone.Log) + "\n" + app.Phone.Screen());
            Assert.True(app.Shows("Ann Archer"));
        }
    }
}
