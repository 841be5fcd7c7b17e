/*
 * Implements ILoginContext against the app's own REST authentication. Login stores the response
 * from BelvevelDataService's RestService.Authenticate. The profile properties, IsCompleted and
 * GetAccessToken all read that stored response, so they give null or false until Login has run.
 */
using System.Threading.Tasks;
using Belvevel.DataServices;
using Belvevel.Models;
using Belvevel.Models.Security;

namespace Belvevel.Security
{
    public class CustomLoginContext : ILoginContext
    {
        public AuthenticateResponse AuthResponse { get; protected set; }

        public string SocialId => AuthResponse?.UserContext?.SocialId;
        public string FirstName => AuthResponse?.UserContext?.FirstName;
        public string LastName => AuthResponse?.UserContext?.LastName;
        public string Email => AuthResponse?.UserContext?.Email;
        /// <summary>
        /// True only when a response exists and carries a non-null access token.
        /// </summary>
        public bool IsCompleted => AuthResponse != null ? AuthResponse?.AccessToken != null : false;

        public async Task Login(UserLoginInfo loginInfo = null)
        {
            AuthResponse = await BelvevelDataService.Instance.RestService.Authenticate(loginInfo);
        }

        public async Task Logout()
        {
        }

        public async Task<string> GetAccessToken()
        {
            return AuthResponse?.AccessToken;
        }

        /// <summary>
        /// A non-empty argument wins; otherwise the authenticated user's value is used, so an email
        /// of "" falls back to Email. Two missing name parts yield just a space.
        /// </summary>
        public Client CreateClientModel(string email, string firstName, string lastName)
        {
            return new Client()
            {
                UserName = !string.IsNullOrEmpty(email) ? email : Email,
                Email = !string.IsNullOrEmpty(email) ? email : Email,
                SocialId = SocialId,
                Name = $"{(!string.IsNullOrEmpty(firstName) ? firstName : FirstName)} {(!string.IsNullOrEmpty(lastName) ? lastName : LastName)}",
                Enabled = true,
                Status = AccountStatus.Pending
            };
        }
    }
}
