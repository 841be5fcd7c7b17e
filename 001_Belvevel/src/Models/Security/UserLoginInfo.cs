namespace Belvevel.Models.Security
{
    /// <summary>
    /// The body of POST auth/token: an email (or a social account's email) and a password (or
    /// the social id).
    /// </summary>
    public class UserLoginInfo
    {
        public UserLoginInfo(string login, string secret)
        {
            Login = login;
            Secret = secret;
        }

        public string Login { get; set; }
        public string Secret { get; set; }
    }
}
