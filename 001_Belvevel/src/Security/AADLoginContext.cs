/*
 * Keeps the response of an Azure AD sign-in obtained through the authenticator from
 * DependencyService, and reads the profile's id, names and email from it. Login must run first:
 * before it, every profile property and the access token are null and IsCompleted is false.
 * CreateClientModel then turns the identity into a new pending client.
 */
using System.Threading.Tasks;
using Belvevel.Interfaces;
using Belvevel.Models;
using Belvevel.Models.Security;
using Xamarin.Forms;

namespace Belvevel.Security
{
    /// <summary>
    /// Signs in with Azure Active Directory through the head's IAuthenticator.
    /// </summary>
    public class AADLoginContext : ILoginContext
    {
        public AzureAuthenticateResponse AuthResponse { get; protected set; }

        public string SocialId => AuthResponse?.Profile.UniqueId;
        public string FirstName => AuthResponse?.Profile.GivenName;
        public string LastName => AuthResponse?.Profile.FamilyName;
        public string Email => AuthResponse?.Profile.DisplayableId;
        /// <summary>
        /// The authenticator answers null for a failed or cancelled sign-in.
        /// </summary>
        public bool IsCompleted => AuthResponse?.AccessToken != null;

        /// <summary>
        /// The login info is ignored; the authority, resource, client id and return URI all come
        /// from Settings.
        /// </summary>
        public async Task Login(UserLoginInfo loginInfo = null)
        {
            AuthResponse = await DependencyService.Get<IAuthenticator>().Authenticate(Settings.CommonAuthority,
                Settings.WebApiResourceId, Settings.ClientId, Settings.ReturnUri);
        }

        public async Task Logout()
        {
            await DependencyService.Get<IAuthenticator>().ClearToken(Settings.CommonAuthority);
        }

        public async Task<string> GetAccessToken()
        {
            return AuthResponse?.AccessToken;
        }

        /// <summary>
        /// Non-empty arguments win over the profile. For example, an empty email with firstName Ann
        /// takes the profile's email and gives the Name "Ann", a space, then the profile's family
        /// name. The client starts enabled and Pending.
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
