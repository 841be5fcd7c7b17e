/*
 * Checks the logged-in home page and its side menu through RunningApp. The burger button toggles
 * the menu. Menu rows switch the HomePage content between Profile, About Us and Contact Us, and
 * Logout returns to a single LoginPage. Contact Us is followed through to the email written to the
 * Store's Outbox and to the alert shown after sending or refusing. Rows are found by the text of
 * the phone's numbered screen lines.
 */
using Belvevel.Views.Login;
using Xunit;

namespace Belvevel.Tests
{
    public class HomeTests
    {
        /// <summary>
        /// The burger button's screen label, shared by the tests that open and close the menu.
        /// </summary>
        const string Burger = @"<\uE72E>";

        // Logged in, with the menu opened.
        static RunningApp LoggedIn()
        {
            // The caller owns the returned app and disposes it with using.
            var app = new RunningApp();
            app.LogIn("ann@example.com", "ann-pass-1");
            app.Tap(Burger);
            return app;
        }

        [Fact]
        public void TheHomePageShowsTheProfileAndTheBurgerTogglesTheMenu()
        {
            using var app = new RunningApp();
            app.LogIn("ann@example.com", "ann-pass-1");
            // Screen lines are numbered from 1, and the profile content comes before the burger
            // button.
            Assert.StartsWith("== HomePage ==\n1. Profile\n2. " + Burger, app.Phone.Screen());
            Assert.True(app.Shows("MY FILES"));
            // Loading the first page leaves the menu closed; the burger opens it, and its header
            // names the signed-in client.
            Assert.False(app.Shows("| Logout>"));
            app.Tap(Burger);
            // The header's name and email lines are directly followed by the Profile row.
            Assert.Matches(@"\d+\. Ann Archer\n\d+\. ann@example.com\n\d+\. <\\uE70E \| Profile>", app.Phone.Screen());
            app.Tap(Burger);
            Assert.False(app.Shows("| Logout>"));
        }

        [Fact]
        public void TheMenuRowsLoadTheirPagesAndTheShownRowDoesNothing()
        {
            using var app = LoggedIn();
            app.Tap("| About Us>");
            Assert.StartsWith("== HomePage ==\n1. About\n", app.Phone.Screen());
            Assert.False(app.Shows("| Logout>"));
            app.Tap(Burger);
            app.Tap("| Contact Us>");
            Assert.True(app.Shows("<SEND>"));
            app.Tap(Burger);
            // Tapping the row of the page already shown must leave the screen unchanged.
            var before = app.Phone.Screen();
            app.Tap("| Contact Us>");
            Assert.Equal(before, app.Phone.Screen());
            app.Tap("| Profile>");
            Assert.True(app.Shows("MY FILES") && !app.Shows("<SEND>"));
        }

        [Fact]
        public void AboutUsShowsTheVersionAndTheDescription()
        {
            using var app = LoggedIn();
            app.Tap("| About Us>");
            // The shown version is read from the App assembly, so the test holds no fixed number.
            Assert.True(app.Shows("Version " + typeof(App).Assembly.GetName().Version));
            Assert.True(app.Shows("About Belvevel") && app.Shows("review, approve and sign the files"));
        }

        [Fact]
        public void ContactUsSendsTheMessageAndConfirms()
        {
            using var app = LoggedIn();
            app.Tap("| Contact Us>");
            app.Type("[Name]", "Ann Archer");
            app.Type("[Email]", "ann@example.com");
            app.Type("[Message]", "Please call me.");
            app.Tap("<SEND>");
            // Exactly one email is sent: its subject carries the name, and its body holds the
            // bracketed address and ends with the message.
            var email = Assert.Single(app.Store.Outbox);
            Assert.Equal("Contact Us: Ann Archer", email.Subject);
            Assert.Contains("<ann@example.com>", email.Body);
            Assert.EndsWith("Please call me.", email.Body);
            Assert.Contains("[alert] Contact Us: Thank you. Your message has been sent. [OK]", app.Phone.Log);
            // After sending, the Message line ends right after its label, which shows the field
            // was emptied.
            Assert.Matches(@"\d+\. \[Message\]\n", app.Phone.Screen());
        }

        [Fact]
        public void ContactUsWithAnEmptyFieldSendsNothing()
        {
            using var app = LoggedIn();
            app.Tap("| Contact Us>");
            app.Type("[Name]", "Ann Archer");
            app.Type("[Email]", "ann@example.com");
            app.Tap("<SEND>");
            // Leaving Message empty sends nothing and shows the fill-in alert instead.
            Assert.Empty(app.Store.Outbox);
            Assert.Contains("[alert] Contact Us: Please fill in your name, email and message. [OK]", app.Phone.Log);
        }

        [Fact]
        public void LogoutShowsTheLoginPageAndTheNextClientCanLogIn()
        {
            using var app = LoggedIn();
            app.Tap("| Logout>");
            Assert.IsType<LoginPage>(app.Phone.CurrentPage);
            // Logout leaves only the LoginPage on the navigation stack and clears the current
            // client.
            Assert.Single(app.Phone.CurrentPage.Navigation.NavigationStack);
            Assert.Null(App.LoginManager.CurrentClient);
            app.LogIn("ben@example.com", "ben-pass-1");
            app.Tap(Burger);
            // A second client can log in during the same run, and the menu header then shows Ben
            // Baker rather than the previous client.
            Assert.Matches(@"\d+\. Ben Baker\n\d+\. ben@example.com\n\d+\. <\\uE70E \| Profile>", app.Phone.Screen());
            // The menu finds the new home page at the root of the stack.
            app.Tap("| About Us>");
            Assert.True(app.Shows("About Belvevel"));
        }
    }
}
