// Stand-in of the app's Web API: the data it serves, loaded from seed.json at start and kept in memory for the run.
using Belvevel.Models;
using Newtonsoft.Json;

namespace WebApiStandIn
{
    public class Store
    {
        public List<Client> Clients { get; set; } = new List<Client>();
        public List<User> Users { get; set; } = new List<User>();
        // Staff user Id -> its password or its social id (User holds neither).
        public Dictionary<string, string> UserSecrets { get; set; } = new Dictionary<string, string>();
        public List<MyFile> MyFiles { get; set; } = new List<MyFile>();
        // Every email sent through Email/send, Email/send/template and forgotpassword, in order.
        public List<EmailRequest> Outbox { get; set; } = new List<EmailRequest>();
        // Access token -> the client and/or staff user it was issued for.
        [JsonIgnore] public Dictionary<string, Session> Tokens { get; } = new Dictionary<string, Session>();

        public static Store Load(string file) => JsonConvert.DeserializeObject<Store>(File.ReadAllText(file));
    }

    public class Session
    {
        public string ClientId { get; set; }
        public string UserId { get; set; }
    }
}
