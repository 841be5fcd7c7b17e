namespace Belvevel.Models
{
    /// <summary>
    /// A staff user of the service.
    /// </summary>
    public class User : BaseModel
    {
        public string Email { get; set; }
        public string FullName { get; set; }
        public bool IsAdmin { get; set; }
        public bool Enabled { get; set; }
    }
}
