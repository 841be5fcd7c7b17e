// Stand-in for Plugin.FacebookClient: RequestUserDataAsync answers with the account that the person
// at the device stand-in enters (SignInDevice.Ask("Facebook")), as Facebook's user JSON with Status
// Completed, or Status Canceled. The account stays signed in until Logout.
using System.Threading.Tasks;
using Newtonsoft.Json;
using StandIns;

namespace Plugin.FacebookClient
{
    public enum FacebookActionStatus { Canceled, Completed }

    public class FacebookResponse<T>
    {
        public FacebookActionStatus Status { get; set; }
        public T Data { get; set; }
    }

    public class CrossFacebookClient
    {
        SignInAccount account;

        public static CrossFacebookClient Current { get; } = new CrossFacebookClient();

        public async Task<FacebookResponse<string>> RequestUserDataAsync(string[] fields, string[] permissions)
        {
            account = account ?? await SignInDevice.AskAsync("Facebook");
            if (account == null)
                return new FacebookResponse<string> { Status = FacebookActionStatus.Canceled };
            var user = new { id = account.Id, email = account.Email, first_name = account.FirstName, last_name = account.LastName, gender = "" };
            return new FacebookResponse<string> { Status = FacebookActionStatus.Completed, Data = JsonConvert.SerializeObject(user) };
        }

        public void Logout() => account = null;
    }
}
