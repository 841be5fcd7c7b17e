using System;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using Belvevel.Models;
using Belvevel.Models.Security;
using Belvevel.Services;
using Xunit;

namespace Belvevel.Tests
{
    /// <summary>
    /// The Web API stand-in answering the app's own BelvevelRestService calls.
    /// </summary>
    public class WebApiTests
    {
        static BelvevelRestService Api => BelvevelRestService.Instance;

        [Fact]
        public async Task RefusesAWrongPasswordAMissingTokenAndATakenEmail()
        {
            using var app = new RunningApp();
            await Assert.ThrowsAsync<SecurityException>(() => Api.Authenticate(new UserLoginInfo("ann@example.com", "wrong")));
            // No login on this server yet: whatever token the app holds is not one it issued.
            await Assert.ThrowsAsync<SecurityException>(() => Api.GetClientMyFiles("c-ann"));
            // Assert.ThrowsAsync<Exception> matches exactly Exception, not a subclass; the store
            // must still hold one client with the taken email, so the refused call added nothing.
            var taken = await Assert.ThrowsAsync<Exception>(() => Api.CreateClientPending(new Client { Name = "Ben Again", Email = "ben@example.com", UserName = "ben@example.com" }));
            Assert.Contains("already registered", taken.Message);
            Assert.Single(app.Store.Clients, c => c.Email == "ben@example.com");
        }

        [Fact]
        public async Task ChangesLastForTheServersRun()
        {
            using var app = new RunningApp();
            // Logging in first gives the app a token this server issued; without it the calls
            // below are refused as in the previous test.
            app.LogIn("ann@example.com", "ann-pass-1");
            var file = await Api.GetMyFile("f-retainer");
            file.CustomFields.First(f => f.Name == "PolicyNumber").Value = "PN-777";
            Assert.True(await Api.UpdateMyFile(file));
            Assert.Equal("PN-777", (await Api.GetMyFile("f-retainer")).CustomFields.First(f => f.Name == "PolicyNumber").Value);
            Assert.True(await Api.SendEmail(new EmailRequest { ToAddresses = new[] { "sam@example.com" }, Subject = "Hello", Body = "Hi" }));
            // The sent email is checked as the last entry of the store's outbox.
            Assert.Equal("Hello", app.Store.Outbox.Last().Subject);
        }
    }
}
