/*
 * Keeps the Apple account returned by a sign-in and reads the social id, names and email from it;
 * all of them are null until a Login returns an account.
 */
using System.Threading.Tasks;
using AppleSignIn;
using Belvevel.Models;
using Belvevel.Models.Security;

namespace Belvevel.Security
{
    /// <summary>
    /// Signs in with Apple through AppleSignInService, the way FacebookLoginContext does with Facebook.
    /// </summary>
    public class AppleLoginContext : ILoginContext
    {
        public AppleAccount Account { get; protected set; }

        public string SocialId => Account?.UserId;
        public string FirstName => Account?.GivenName;
        public string LastName => Account?.FamilyName;
        public string Email => Account?.Email;
        /// <summary>
        /// A cancelled sign-in leaves no account.
        /// </summary>
        public bool IsCompleted => Account != null;

        public async Task Login(UserLoginInfo loginInfo = null)
        {
            Account = await AppleSignInService.Current.SignInAsync();
        }

        public async Task Logout()
        {
            AppleSignInService.Current.Logout();
        }

        /// <summary>
        /// No token is kept for Apple sign-in, so callers always get null.
        /// </summary>
        public async Task<string> GetAccessToken()
        {
            return null;
        }

        /// <summary>
        /// Unlike the Azure context, UserName always takes the Apple account's email and ignores
        /// the email argument, while Email and each name part prefer a non-empty argument. The
        /// client starts enabled and Pending.
        /// </summary>
        public Client CreateClientModel(string email, string firstName, string lastName)
        {
            return new Client()
            {
                UserName = Email,
                Email = !string.IsNullOrEmpty(email) ? email : Email,
                SocialId = SocialId,
                Name = $"{(!string.IsNullOrEmpty(firstName) ? firstName : FirstName)} {(!string.IsNullOrEmpty(lastName) ? lastName : LastName)}",
                Enabled = true,
                Status = AccountStatus.Pending
            };
        }
    }
}
