// Stand-in of the app's Web API: the endpoints that BelvevelRestService calls, with the paths, verbs,
// bodies and status codes it uses, working on the in-memory Store. JSON goes through Newtonsoft and the
// app's own models, as in the app.
using System.Security.Cryptography;
using System.Text;
using Belvevel.Models;
using Belvevel.Models.Security;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System.Reflection;

namespace WebApiStandIn
{
    public static class StandInServer
    {
        public static WebApplication Start(string url, string seedFile = null)
        {
            var store = WebApiStandIn.Store.Load(seedFile ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.WebHost.UseUrls(url);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.AddSingleton(store);
            var app = builder.Build();
            Map(app, store);
            app.Start();
            return app;
        }

        public static Store Store(this WebApplication app) => app.Services.GetRequiredService<Store>();

        static void Map(WebApplication app, Store store)
        {
            app.MapPost("/auth/token", async (HttpRequest req) =>
            {
                var info = await Body<UserLoginInfo>(req);
                bool Matches(string password, string socialId) => !string.IsNullOrEmpty(info?.Secret)
                    && (info.Secret == password || info.Secret == socialId);
                lock (store)
                {
                    var client = store.Clients.FirstOrDefault(c => SameEmail(c, info?.Login) && Matches(c.Password, c.SocialId));
                    var user = store.Users.FirstOrDefault(u => Same(u.Email, info?.Login) && Matches(store.UserSecrets.GetValueOrDefault(u.Id ?? ""), null));
                    if (client == null && user == null)
                        return Results.Unauthorized();
                    var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24));
                    store.Tokens[token] = new Session { ClientId = client?.Id, UserId = user?.Id };
                    var name = (client?.Name ?? user.FullName ?? "").Split(' ', 2);
                    return Json(new AuthenticateResponse
                    {
                        AccessToken = token,
                        UserContext = new UserContext
                        {
                            SocialId = client?.SocialId,
                            FirstName = name[0],
                            LastName = name.Length > 1 ? name[1] : "",
                            Email = client?.Email ?? user.Email
                        }
                    });
                }
            });

            app.MapGet("/clients", (HttpRequest req) =>
            {
                lock (store)
                {
                    var session = Auth(req, store);
                    if (session == null)
                        return Results.Unauthorized();
                    // No client for this token (a staff user's): null, which LoginManager reads as not registered.
                    var client = store.Clients.FirstOrDefault(c => c.Id != null && c.Id == session.ClientId);
                    return client == null ? Json(null) : ClientJson(client);
                }
            });

            app.MapPost("/clients/new", async (HttpRequest req) =>
            {
                var client = await Body<Client>(req);
                lock (store)
                {
                    if (Auth(req, store) == null)
                        return Results.Unauthorized();
                    client.Id = NewId();
                    store.Clients.Add(client);
                    return ClientJson(client);
                }
            });

            app.MapPut("/clients/{id}", async (HttpRequest req, string id) =>
            {
                var client = await Body<Client>(req);
                lock (store)
                {
                    if (Auth(req, store) == null)
                        return Results.Unauthorized();
                    var i = store.Clients.FindIndex(c => c.Id == id);
                    if (i < 0)
                        return Fail(404, "Client not found.");
                    if (store.Clients.Any(c => c.Id != id && SameEmail(c, client.Email)))
                        return Fail(400, "The email " + client.Email + " is already registered.");
                    client.Id = id;
                    if (string.IsNullOrEmpty(client.Password))
                        client.Password = store.Clients[i].Password;
                    client.ModifiedDate = DateTime.UtcNow;
                    store.Clients[i] = client;
                    return Results.Ok();
                }
            });

            app.MapPost("/signup/client", async (HttpRequest req) =>
            {
                var client = await Body<Client>(req);
                lock (store)
                {
                    if (store.Clients.Any(c => SameEmail(c, client.Email) || SameEmail(c, client.UserName)))
                        return Fail(400, "The email " + client.Email + " is already registered.");
                    client.Id = NewId();
                    client.Status = AccountStatus.Pending;
                    store.Clients.Add(client);
                    return ClientJson(client);
                }
            });

            app.MapGet("/signup/client/forgotpassword", (string userName) =>
            {
                lock (store)
                {
                    var client = store.Clients.FirstOrDefault(c => SameEmail(c, userName));
                    if (client == null)
                        return Fail(404, "No account found for " + userName + ".");
                    client.Password = Convert.ToHexString(RandomNumberGenerator.GetBytes(4)).ToLowerInvariant();
                    client.Status = AccountStatus.PasswordReset;
                    Send(store, new EmailRequest
                    {
                        ToAddresses = new[] { client.Email },
                        Subject = "Password reset",
                        Body = "Your temporary password is " + client.Password
                    });
                    return Results.Ok();
                }
            });

            app.MapPost("/clients/{id}/resetpassword", async (HttpRequest req, string id) =>
            {
                var body = await Body<JObject>(req);
                string oldPassword = (string)body?["oldPassword"], newPassword = (string)body?["newPassword"];
                lock (store)
                {
                    var client = store.Clients.FirstOrDefault(c => c.Id == id);
                    if (client == null)
                        return Fail(404, "Client not found.");
                    if (string.IsNullOrEmpty(client.Password) || client.Password != oldPassword)
                        return Fail(400, "The old password is not correct.");
                    if (string.IsNullOrEmpty(newPassword))
                        return Fail(400, "The new password is empty.");
                    client.Password = newPassword;
                    client.Status = AccountStatus.Approved;
                    return Results.Ok();
                }
            });

            app.MapGet("/clients/{id}/myfiles", (HttpRequest req, string id) =>
            {
                lock (store)
                {
                    if (Auth(req, store) == null)
                        return Results.Unauthorized();
                    var items = store.MyFiles.Where(f => f.SourceId == id).Select(f => new MyFileBase
                    {
                        Id = f.Id, Name = f.Name, SourceId = f.SourceId, ImageUrl = f.ImageUrl, Status = f.Status, Type = f.Type,
                        FileName = f.Document?.FileName, FileSize = f.Document?.FileSize, FileType = f.Document?.FileType,
                        CreatedById = f.CreatedById, CreatedDate = f.CreatedDate, ModifiedDate = f.ModifiedDate
                    }).ToList();
                    return Json(new SearchResults<MyFileBase> { Items = items, SearchResultsCount = items.Count });
                }
            });

            app.MapGet("/MyFiles/{id}", (HttpRequest req, string id) =>
            {
                lock (store)
                {
                    if (Auth(req, store) == null)
                        return Results.Unauthorized();
                    var file = store.MyFiles.FirstOrDefault(f => f.Id == id);
                    return file == null ? Fail(404, "File not found.") : Json(file);
                }
            });

            app.MapPut("/MyFiles/{id}", async (HttpRequest req, string id) =>
            {
                var file = await Body<MyFile>(req);
                lock (store)
                {
                    if (Auth(req, store) == null)
                        return Results.Unauthorized();
                    var i = store.MyFiles.FindIndex(f => f.Id == id);
                    if (i < 0)
                        return Fail(404, "File not found.");
                    file.Id = id;
                    file.ModifiedDate = DateTime.UtcNow;
                    store.MyFiles[i] = file;
                    return Results.Ok();
                }
            });

            app.MapGet("/users", (HttpRequest req) =>
            {
                lock (store)
                {
                    var session = Auth(req, store);
                    if (session == null)
                        return Results.Unauthorized();
                    // No staff user for this token: null, which LoginManager reads as not registered.
                    return Json(store.Users.FirstOrDefault(u => u.Id != null && u.Id == session.UserId));
                }
            });

            app.MapPost("/users", async (HttpRequest req) =>
            {
                var search = await Body<UserSearch>(req);
                lock (store)
                {
                    if (Auth(req, store) == null)
                        return Results.Unauthorized();
                    var items = store.Users.Where(u => string.IsNullOrEmpty(search?.UserId) || u.Id == search.UserId).ToList();
                    return Json(new SearchResults<User> { Items = items, SearchResultsCount = items.Count });
                }
            });

            app.MapPost("/Email/send", async (HttpRequest req) =>
            {
                var email = await Body<EmailRequest>(req);
                lock (store)
                {
                    if (Auth(req, store) == null)
                        return Results.Unauthorized();
                    Send(store, email);
                    return Results.Ok();
                }
            });

            app.MapPost("/Email/send/template", async (HttpRequest req) =>
            {
                var email = await Body<TemplateEmailRequest>(req);
                lock (store)
                {
                    if (Auth(req, store) == null)
                        return Results.Unauthorized();
                    Send(store, email);
                    return Results.Ok();
                }
            });
        }

        static Session Auth(HttpRequest req, Store store)
        {
            var header = req.Headers.Authorization.ToString();
            return header.StartsWith("Bearer ") && store.Tokens.TryGetValue(header.Substring(7).Trim(), out var s) ? s : null;
        }

        static bool Same(string a, string b) => !string.IsNullOrEmpty(a) && string.Equals(a.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

        static bool SameEmail(Client c, string email) => Same(c.Email, email) || Same(c.UserName, email);

        static string NewId() => Guid.NewGuid().ToString("N");

        static void Send(Store store, EmailRequest email)
        {
            store.Outbox.Add(email);
            var text = new StringBuilder("[email] to " + string.Join(", ", email.ToAddresses ?? new string[0]));
            if (email is TemplateEmailRequest t)
            {
                text.Append(" template " + t.Template?.Name);
                foreach (var f in t.ContentFields ?? new List<CustomFieldBase>())
                    text.Append("\n  " + f.Name + " = " + f.Value);
            }
            else
                text.Append(": " + email.Subject + "\n  " + email.Body);
            Console.WriteLine(text);
        }

        static async Task<T> Body<T>(HttpRequest req)
        {
            using var reader = new StreamReader(req.Body);
            return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync(), Settings);
        }

        // The models are Xamarin.Forms BindableObjects: their Dispatcher needs a running Forms platform, and
        // neither it nor BindingContext is model data, so they are left out here.
        class ModelsOnly : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Ignored |= member.DeclaringType == typeof(Xamarin.Forms.BindableObject);
                return property;
            }
        }

        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ContractResolver = new ModelsOnly() };

        static IResult Json(object o, int status = 200) =>
            Results.Content(JsonConvert.SerializeObject(o, Settings), "application/json", Encoding.UTF8, status);

        // The client as the app reads it, without its password.
        static IResult ClientJson(Client client)
        {
            var json = JObject.FromObject(client, JsonSerializer.Create(Settings));
            json.Remove(nameof(Client.Password));
            return Results.Content(json.ToString(Formatting.None), "application/json", Encoding.UTF8);
        }

        static IResult Fail(int status, string message) => Json(new Error { Message = message, StatusCode = status }, status);
    }
}
