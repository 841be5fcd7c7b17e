namespace Belvevel.Models.Security
{
    /// <summary>
    /// The profile Facebook returns as JSON (id, email, first_name, last_name).
    /// </summary>
    public class FacebookUser
    {
        public string Id { get; set; }
        public string First_Name { get; set; }
        public string Last_Name { get; set; }
        public string Email { get; set; }
    }
}
