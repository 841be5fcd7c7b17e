/*
 * Holds the token answer of the API's sign-in: the access token, and a user context giving the
 * signed-in person's social id, names and email.
 */
namespace Belvevel.Models.Security
{
    /// <summary>
    /// The answer of POST auth/token.
    /// </summary>
    public class AuthenticateResponse
    {
        public string AccessToken { get; set; }
        public UserContext UserContext { get; set; }
    }

    public class UserContext
    {
        public string SocialId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
    }
}
