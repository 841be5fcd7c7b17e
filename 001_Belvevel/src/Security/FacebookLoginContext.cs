/*
 * Implements ILoginContext through the Facebook client plugin. Login asks for the email, first
 * name, gender and last name fields with the email permission. Only on a Completed status does it
 * parse the returned JSON into a FacebookUser. The profile properties read that parsed user, while
 * IsCompleted reflects the stored response's status.
 */
using System;
using System.Threading.Tasks;
using Belvevel.Models;
using Belvevel.Models.Security;
using Newtonsoft.Json;
using Plugin.FacebookClient;

namespace Belvevel.Security
{
    public class FacebookLoginContext : ILoginContext
    {
        private FacebookUser _fbUser;

        public FacebookResponse<string> FbResponse { get; protected set; }
        public FacebookUser FbUser => _fbUser;

        public string SocialId => _fbUser?.Id;
        public string FirstName => _fbUser?.First_Name;
        public string LastName => _fbUser?.Last_Name;
        public string Email => _fbUser?.Email;
        public bool IsCompleted => FbResponse != null && FbResponse.Status == FacebookActionStatus.Completed;

        public async Task Login(UserLoginInfo loginInfo = null)
        {
            FbResponse = await CrossFacebookClient.Current.RequestUserDataAsync(new string[] { "email", "first_name", "gender", "last_name" }, new string[] { "email" });

            // A request that does not complete leaves any previously parsed user in place, since
            // _fbUser is not reset here.
            if (FbResponse.Status == FacebookActionStatus.Completed)
            {
                _fbUser = JsonConvert.DeserializeObject<FacebookUser>(FbResponse.Data);
            }
        }

        public async Task Logout()
        {
            CrossFacebookClient.Current.Logout();
        }

        public async Task<string> GetAccessToken()
        {
            // The Facebook response carries no token; the service's token is the CustomLoginContext's.
            return null;
        }

        /// <summary>
        /// UserName always takes the Facebook email and ignores the email argument, while Email and
        /// the name parts prefer non-empty arguments over the Facebook values.
        /// </summary>
        public Client CreateClientModel(string email, string firstName, string lastName)
        {
            return new Client()
            {
                UserName = Email,
                Email = !string.IsNullOrEmpty(email) ? email : Email,
                SocialId = FbUser.Id,
                Name = $"{(!string.IsNullOrEmpty(firstName) ? firstName : FirstName)} {(!string.IsNullOrEmpty(lastName) ? lastName : LastName)}",
                Enabled = true,
                Status = AccountStatus.Pending
            };
        }
    }
}
