// The sign-in contract that every sign-in stand-in (Facebook, Apple, Azure AD) shares, and the
// stand-in for an Apple sign-in client (namespace AppleSignIn). The person at the device stand-in,
// or a test, answers SignInDevice.Ask with the account to sign in with, or null to cancel.
using System;
using System.Threading.Tasks;
using StandIns;

namespace StandIns
{
    public class SignInAccount
    {
        public string Id { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }

    public static class SignInDevice
    {
        // Asked with the service's name when a sign-in starts; null (or a null delegate) is a cancel.
        public static Func<string, Task<SignInAccount>> Ask { get; set; }

        internal static Task<SignInAccount> AskAsync(string service) =>
            Ask == null ? Task.FromResult<SignInAccount>(null) : Ask(service);
    }
}

namespace AppleSignIn
{
    public class AppleAccount
    {
        public string UserId { get; set; }
        public string Email { get; set; }
        public string GivenName { get; set; }
        public string FamilyName { get; set; }
    }

    public class AppleSignInService
    {
        AppleAccount account;

        public static AppleSignInService Current { get; } = new AppleSignInService();

        // Null when the person cancels. A signed-in account is returned again until Logout.
        public async Task<AppleAccount> SignInAsync()
        {
            if (account == null)
            {
                var entered = await SignInDevice.AskAsync("Apple");
                if (entered != null)
                    account = new AppleAccount { UserId = entered.Id, Email = entered.Email, GivenName = entered.FirstName, FamilyName = entered.LastName };
            }
            return account;
        }

        public void Logout() => account = null;
    }
}
