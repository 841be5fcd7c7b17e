/*
 * Wraps the web API behind IBelvevelRestService. Most public methods follow one path: set a bearer
 * token from App.LoginManager on the shared HttpClient, build an absolute URI from
 * Settings.WebApiBaseUrl plus a resource path, send the model as JSON with Newtonsoft.Json, then
 * deserialize the response body into the returned model. The class is a lazily created singleton
 * reached through Instance, and its HttpClient is also created on first use, with a platform
 * handler from the Xamarin.Forms DependencyService. A 401 becomes a SecurityException. Other
 * failures become an Exception that carries the reason phrase, the raw body or an Error model's
 * Message, depending on the method. Authenticate, ForgotPassword and ResetPassword use the private
 * helpers at the end of the class instead of inlining that logic.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using Belvevel.Interfaces;
using Belvevel.Models;
using Belvevel.Models.Security;
using Newtonsoft.Json;

namespace Belvevel.Services
{
    /// <summary>
    /// The constructor is private, so Instance is the only way to get an object. Every caller
    /// therefore shares one HttpClient and the one DefaultRequestHeaders collection on it.
    /// </summary>
    public class BelvevelRestService : IBelvevelRestService, IDisposable
    {
        /// <summary>
        /// Stays null until the first read of Instance creates the object.
        /// </summary>
        private static BelvevelRestService _instance = null;
        /// <summary>
        /// Lock object that makes sure only one thread can create _instance.
        /// </summary>
        private static readonly object _padlock = new object();

        /// <summary>
        /// Backing field for the HttpClient property; it stays null until that getter first runs.
        /// </summary>
        HttpClient _httpClient;

        /// <summary>
        /// Does nothing. All setup waits until the HttpClient getter first runs, so getting
        /// Instance needs neither the DependencyService nor Settings.
        /// </summary>
        private BelvevelRestService()
        {

        }

        public HttpClient HttpClient
        {
            get
            {
                // Built once; every later read returns the same client, including after Dispose
                // has been called on it.
                if (_httpClient == null)
                {
                    // Asks the DependencyService for the platform's registered implementation and
                    // takes its default HttpClientHandler.
                    var innerHandler = Xamarin.Forms.DependencyService.Get<IHTTPClientHandlerCreationService>().GetDefaultHandler();
                    // Sets the handler's limit for buffered request content to this fixed value.
                    // It has to happen here, before the client sends anything, because
                    // HttpClientHandler rejects property changes after its first request.
                    innerHandler.MaxRequestContentBufferSize = 15256000;

                    // Passing false for disposeHandler means disposing this client leaves the
                    // handler alive. BaseAddress only matters for relative URIs; every method
                    // below passes an absolute Uri.
                    _httpClient = new HttpClient(innerHandler, false)
                    {
                        BaseAddress = new Uri(Settings.WebApiBaseUrl)
                    };
                }

                return _httpClient;
            }
        }

        public static BelvevelRestService Instance
        {
            get
            {
                // Takes the lock on every read, not only the first, so two threads can never both
                // see null and create two instances.
                lock (_padlock)
                {
                    if (_instance == null)
                    {
                        _instance = new BelvevelRestService();
                    }
                    
                    return _instance;
                }
            }
        }  

        // API Calls
        #region Requisitions
        public async Task<SearchResults<RequisitionSearchResult>> GetRequisitions(RequisitionSearch searchModel)
        {
            // Posts the search model to "requisitions/" and returns the deserialized page. The
            // method either returns a deserialized body or throws.
            SearchResults<RequisitionSearchResult> results = null;
            // Overwrites the shared Authorization header on every call, so each request carries
            // whatever token LoginManager holds at that moment. A token replaced after login is
            // picked up on the next call.
            HttpClient.DefaultRequestHeaders.Authorization =
                     new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                     App.LoginManager.GetAccessToken());
            // Plain string concatenation, so WebApiBaseUrl must end with a slash: a base of
            // ".../api/" gives ".../api/requisitions/", while ".../api" would give
            // ".../apirequisitions/".
            Uri uri = new Uri(Settings.WebApiBaseUrl + "requisitions/");
            // StringContent with UTF8 and "application/json" sends a Content-Type of
            // "application/json; charset=utf-8", which the API's JSON binding relies on.
            var content = new StringContent(JsonConvert.SerializeObject(searchModel), Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;
            response = await HttpClient.PostAsync(uri, content);                        
            if (response.IsSuccessStatusCode)
            {
                var requisitionSearchResultsJSON = await response.Content.ReadAsStringAsync();
                results = JsonConvert.DeserializeObject<SearchResults<RequisitionSearchResult>>(requisitionSearchResultsJSON);
            }
            else
            {
                // A 401 gets its own exception type, so callers can tell an authorization failure
                // from other errors without parsing messages.
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    // Any other failure carries only the HTTP reason phrase; the response body is
                    // not read.
                    throw new Exception(response.ReasonPhrase);
                }
            } 

            return results;
        }

        /// <summary>
        /// Fetches a single requisition with GET; failures follow the same 401 and other-status
        /// split as the search.
        /// </summary>
        public async Task<Requisition> GetRequisition(string requisitionId)
        {
            Requisition requisition = null;
            HttpClient.DefaultRequestHeaders.Authorization =
                      new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                      App.LoginManager.GetAccessToken());
            // The id is appended without escaping, so it must already be safe for use in a path. A
            // null id concatenates as empty, which sends a GET to "requisitions/".
            Uri uri = new Uri(Settings.WebApiBaseUrl + "requisitions/" + requisitionId);
            HttpResponseMessage response = null;
            response = await HttpClient.GetAsync(uri);
            if (response.IsSuccessStatusCode)
            {
                var requisitionJSON = await response.Content.ReadAsStringAsync();
                requisition = JsonConvert.DeserializeObject<Requisition>(requisitionJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return requisition;
        }

        public async Task<Requisition> CreateRequisition(Requisition requisition)
        {
            Requisition newRequisition = null;
            HttpClient.DefaultRequestHeaders.Authorization =
                       new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                       App.LoginManager.GetAccessToken());
            // POSTs to "requisitions/new" and returns the object deserialized from the response,
            // not the requisition that was passed in.
            Uri uri = new Uri(Settings.WebApiBaseUrl + "requisitions/new");
            var content = new StringContent(JsonConvert.SerializeObject(requisition), Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;
            response = await HttpClient.PostAsync(uri, content); ;
            if (response.IsSuccessStatusCode)
            {
                var newRequisitionJSON = await response.Content.ReadAsStringAsync();
                newRequisition = JsonConvert.DeserializeObject<Requisition>(newRequisitionJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return newRequisition;
        }

        public async Task<bool> UpdateRequisition(Requisition requisition)
        {
            bool updated = false;
            // Reads Id before anything else, so a null requisition throws NullReferenceException
            // before any header is set or any request is sent.
            var requisitionId = requisition.Id;            
            HttpClient.DefaultRequestHeaders.Authorization =
                       new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                       App.LoginManager.GetAccessToken());
            Uri uri = new Uri(Settings.WebApiBaseUrl + "requisitions/" + requisitionId);
            var content = new StringContent(JsonConvert.SerializeObject(requisition), Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;
            response = await HttpClient.PutAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                // The only assignment to updated. A failed status always throws, so this method
                // returns true or throws; it never returns false.
                updated = true;
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return updated;
        }

        /// <summary>
        /// Not part of IBelvevelRestService, so it can only be reached through the concrete class,
        /// for example through Instance.
        /// </summary>
        public async Task<bool> UpdateRequisitionStatus(Requisition requisition)
        {
            bool updated = false;
            var requisitionId = requisition.Id;
            HttpClient.DefaultRequestHeaders.Authorization =
                       new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                       App.LoginManager.GetAccessToken());
            // Same PUT body as UpdateRequisition but a different path: an id of "7" goes to
            // "requisitions/updatestatus/7" instead of "requisitions/7".
            Uri uri = new Uri(Settings.WebApiBaseUrl + "requisitions/updatestatus/" + requisitionId);
            var content = new StringContent(JsonConvert.SerializeObject(requisition), Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;
            response = await HttpClient.PutAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                updated = true;
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return updated;
        }
        #endregion

        #region Users
        public async Task<SearchResults<User>> GetUsers(UserSearch searchModel)
        {
            // Searches users by POSTing the search model; GetUser below sends a GET to almost the
            // same path.
            SearchResults<User> results = null;
            HttpClient.DefaultRequestHeaders.Authorization =
                     new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                     App.LoginManager.GetAccessToken());
            Uri uri = new Uri(Settings.WebApiBaseUrl + "users/");
            var content = new StringContent(JsonConvert.SerializeObject(searchModel), Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;
            response = await HttpClient.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                var userSearchResultsJSON = await response.Content.ReadAsStringAsync();
                results = JsonConvert.DeserializeObject<SearchResults<User>>(userSearchResultsJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return results;
        }

        public async Task<User> GetUser()
        {
            // Returns the single user the server sends for this request; nothing in the request
            // but the bearer token identifies anyone.
            User user = null;

            HttpClient.DefaultRequestHeaders.Authorization =
            new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
            App.LoginManager.GetAccessToken());
            // No trailing slash and a GET, which separates it from the POST search on "users/".
            Uri uri = new Uri(Settings.WebApiBaseUrl + "users");
            HttpResponseMessage response = await HttpClient.GetAsync(uri);
            if (response.IsSuccessStatusCode)
            {
                string usersJSON = await response.Content.ReadAsStringAsync();
                user = JsonConvert.DeserializeObject<User>(usersJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    // For a 400 the whole response body becomes the exception message, as raw
                    // text. If the server sends JSON, the message is that JSON string.
                    throw new Exception(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return user;
        }

        public async Task<User> CreateUser(User user)
        {
            User newUser = null;

            HttpClient.DefaultRequestHeaders.Authorization =
                      new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                      App.LoginManager.GetAccessToken());
            // "Users/new" is capitalised differently from the other paths here; the string is sent
            // exactly as written.
            Uri uri = new Uri(Settings.WebApiBaseUrl + "Users/new");
            var content = new StringContent(JsonConvert.SerializeObject(user), Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;
            response = await HttpClient.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                var newUserJSON = await response.Content.ReadAsStringAsync();
                newUser = JsonConvert.DeserializeObject<User>(newUserJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return newUser;
        }

        public async Task<bool> UpdateUser(User user)
        {
            bool updated = false;
            // Taken from the user before the header is set, so a null user fails with
            // NullReferenceException and sends no request.
            var userId = user.Id;

            HttpClient.DefaultRequestHeaders.Authorization =
                        new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                        App.LoginManager.GetAccessToken());
            Uri uri = new Uri(Settings.WebApiBaseUrl + "Users/" + userId);
            var content = new StringContent(JsonConvert.SerializeObject(user), Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;
            response = await HttpClient.PutAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                // True is the only value this method returns; every failure throws from the else
                // branch.
                updated = true;
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return updated;
        }
        #endregion

        #region Auth
        public async Task<AuthenticateResponse> Authenticate(UserLoginInfo loginInfo)
        {
            // Sets no Authorization header. Because the header lives on the shared client,
            // whatever bearer value an earlier call left there is still sent with this request.
            Uri uri = new Uri(Settings.WebApiBaseUrl + "auth/token");
            var content = new StringContent(JsonConvert.SerializeObject(loginInfo), Encoding.UTF8, "application/json");
            var response = await HttpClient.PostAsync(uri, content);

            // HandleResponse deserializes an AuthenticateResponse on success. Otherwise it throws,
            // a SecurityException for 401 or an Exception built from the Error body.
            return await HandleResponse<AuthenticateResponse>(response);
        }
        #endregion

        #region Clients
        public async Task<SearchResults<ClientSearchResult>> GetClients(ClientSearch searchModel)
        {
            // Client search. Unlike the requisition and user searches, a 400 reports the server's
            // body text instead of the reason phrase.
            SearchResults<ClientSearchResult> results = null;
            HttpClient.DefaultRequestHeaders.Authorization =
                     new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                     App.LoginManager.GetAccessToken());
            Uri uri = new Uri(Settings.WebApiBaseUrl + "clients/");
            var content = new StringContent(JsonConvert.SerializeObject(searchModel), Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;
            response = await HttpClient.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                var clientSearchResultsJSON = await response.Content.ReadAsStringAsync();
                results = JsonConvert.DeserializeObject<SearchResults<ClientSearchResult>>(clientSearchResultsJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else if(response.StatusCode == HttpStatusCode.BadRequest)
                {
                    throw new Exception(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return results;
        }

        public async Task<SearchResults<MyFileBase>> GetClientMyFiles(string clientId)
        {
            SearchResults<MyFileBase> results = null;
            HttpClient.DefaultRequestHeaders.Authorization =
                     new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                     App.LoginManager.GetAccessToken());
            // Builds a nested path: clientId "42" gives "clients/42/myfiles". The result has the
            // same SearchResults<MyFileBase> shape as GetMyFiles, but this call is a GET with no
            // search model.
            Uri uri = new Uri(Settings.WebApiBaseUrl + "clients/" + clientId + "/myfiles");
            HttpResponseMessage response = null;
            response = await HttpClient.GetAsync(uri);
            if (response.IsSuccessStatusCode)
            {
                var myFileSearchResultsJSON = await response.Content.ReadAsStringAsync();
                results = JsonConvert.DeserializeObject<SearchResults<MyFileBase>>(myFileSearchResultsJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    throw new Exception(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return results;
        }

        public async Task<Client> GetClient(string clientId)
        {
            // Looks up one client by id. A 400 carries the response body; other non-401 failures
            // carry the reason phrase.
            Client client = null;

            HttpClient.DefaultRequestHeaders.Authorization =
                     new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                     App.LoginManager.GetAccessToken());
            Uri uri = new Uri(Settings.WebApiBaseUrl + "clients/" + clientId);
            HttpResponseMessage response = null;
            response = await HttpClient.GetAsync(uri);
            if (response.IsSuccessStatusCode)
            {
                var clientJSON = await response.Content.ReadAsStringAsync();
                client = JsonConvert.DeserializeObject<Client>(clientJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    throw new Exception(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return client;
        }

        public async Task<Client> GetClient()
        {
            // Parameterless overload: a GET to "clients" with only the bearer token, as opposed to
            // the POST search on "clients/".
            Client client = null;

            HttpClient.DefaultRequestHeaders.Authorization =
                     new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                     App.LoginManager.GetAccessToken());
            Uri uri = new Uri(Settings.WebApiBaseUrl + "clients");
            HttpResponseMessage response = await HttpClient.GetAsync(uri);
            if (response.IsSuccessStatusCode)
            {
                string clientJSON = await response.Content.ReadAsStringAsync();
                client = JsonConvert.DeserializeObject<Client>(clientJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    // Parses the failure body as an Error model. An empty body deserializes to
                    // null and falls through to the reason phrase. A body that is not JSON makes
                    // DeserializeObject throw its own parse exception before either branch runs.
                    var error = JsonConvert.DeserializeObject<Error>(await response.Content.ReadAsStringAsync());
                    if (error != null)
                    {
                       // If the JSON has no message, Message is null, and Exception(null) gives
                       // the runtime's default message text.
                       throw new Exception(error.Message); 
                    }
                    else
                    {
                        throw new Exception(response.ReasonPhrase);
                    }
                }
            }

            return client;
        }

        public async Task<Client> CreateClient(Client client)
        {
            Client newClient = null;

            HttpClient.DefaultRequestHeaders.Authorization =
                       new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                       App.LoginManager.GetAccessToken());
            // Sends the client to "clients/new" and returns the deserialized response. A 400
            // reports the body text.
            Uri uri = new Uri(Settings.WebApiBaseUrl + "clients/new");
            var content = new StringContent(JsonConvert.SerializeObject(client), Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;
            response = await HttpClient.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                var newClientJSON = await response.Content.ReadAsStringAsync();
                newClient = JsonConvert.DeserializeObject<Client>(newClientJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    throw new Exception(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return newClient;
        }

        public async Task<Client> CreateClientPending(Client client)
        {
            Client newClient = null;
            // Posts to "signup/client" without setting a header, so whatever bearer value an
            // earlier call left on the shared client is sent along. Errors other than 401 are read
            // as an Error model, like GetClient().
            Uri uri = new Uri(Settings.WebApiBaseUrl + "signup/client");
            var content = new StringContent(JsonConvert.SerializeObject(client), Encoding.UTF8, "application/json");
            var response = await HttpClient.PostAsync(uri, content);

            if (response.IsSuccessStatusCode)
            {
                var newClientJSON = await response.Content.ReadAsStringAsync();
                newClient = JsonConvert.DeserializeObject<Client>(newClientJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    var error = JsonConvert.DeserializeObject<Error>(await response.Content.ReadAsStringAsync());
                    if(error != null)
                    {
                        throw new Exception(error.Message);
                    }
                    else
                    {
                        throw new Exception(response.ReasonPhrase);
                    }
                }
            }

            return newClient;
        }

        public async Task<bool> UpdateClient(Client client)
        {
            bool updated = false;
            // Taken before the request is built; a null client throws NullReferenceException
            // before anything is sent.
            var clientId = client.Id;

            HttpClient.DefaultRequestHeaders.Authorization =
                      new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                      App.LoginManager.GetAccessToken());
            Uri uri = new Uri(Settings.WebApiBaseUrl + "clients/" + clientId);
            var content = new StringContent(JsonConvert.SerializeObject(client), Encoding.UTF8, "application/json");
            var response = await HttpClient.PutAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                updated = true;
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    // Same Error-model parsing as GetClient(): the body's Message when it parses
                    // to an object, otherwise the reason phrase.
                    var error = JsonConvert.DeserializeObject<Error>(await response.Content.ReadAsStringAsync());
                    if (error != null)
                    {
                       throw new Exception(error.Message);
                    }
                    else
                    {
                        throw new Exception(response.ReasonPhrase);
                    }
                }
            }

            return updated;
        }

        public async Task DeleteClient(string clientId)
        {
            HttpClient.DefaultRequestHeaders.Authorization =
                      new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                      App.LoginManager.GetAccessToken());
            // Uses "Clients/" with a capital C, unlike the other client paths; the id is appended
            // unescaped.
            Uri uri = new Uri(Settings.WebApiBaseUrl + "Clients/" + clientId);
            HttpResponseMessage response = null;
            response = await HttpClient.DeleteAsync(uri);
            if (response.IsSuccessStatusCode)
            {
                // The success body is read and discarded; the method returns no value.
                await response.Content.ReadAsStringAsync();
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }
        }

        public async Task<Client> MergeClients(string copyToClientId, string copyFromClientId) 
        {
            Client client = null;

            HttpClient.DefaultRequestHeaders.Authorization =
                     new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                     App.LoginManager.GetAccessToken());
            // Both ids go into the path unescaped: copyToClientId "A" and copyFromClientId "B"
            // give "clients/A/merge/B". The request is a GET, and the merged client is
            // deserialized from its body.
            Uri uri = new Uri(Settings.WebApiBaseUrl + "clients/" + copyToClientId + "/merge/" + copyFromClientId);
            HttpResponseMessage response = null;
            response = await HttpClient.GetAsync(uri);
            if (response.IsSuccessStatusCode)
            {
                var clientJSON = await response.Content.ReadAsStringAsync();
                client = JsonConvert.DeserializeObject<Client>(clientJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    throw new Exception(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return client;
        }

        public async Task ForgotPassword(string userName)
        {
            // The user name is the only value in this class that is escaped. "a b&c" becomes
            // "a%20b%26c", and a null name is sent as an empty value instead of throwing.
            Uri uri = new Uri(Settings.WebApiBaseUrl + "signup/client/forgotpassword?userName=" + Uri.EscapeDataString(userName ?? string.Empty));
            var response = await HttpClient.GetAsync(uri);
            if (!response.IsSuccessStatusCode)
                await HandleErrorResponse(response);
        }

        public async Task ResetPassword(string clientId, string oldPassword, string newPassword)
        {
            // No Authorization header is set here; the request carries whatever value the shared
            // client already holds.
            Uri uri = new Uri(Settings.WebApiBaseUrl + "clients/" + clientId + "/resetpassword");
            // The anonymous object takes its JSON property names from the variable names,
            // producing {"oldPassword":...,"newPassword":...}.
            var content = new StringContent(JsonConvert.SerializeObject(new { oldPassword, newPassword }), Encoding.UTF8, "application/json");
            var response = await HttpClient.PostAsync(uri, content);
            if (!response.IsSuccessStatusCode)
                await HandleErrorResponse(response);
        }
        #endregion

        #region Document Templates
        /// <summary>
        /// Gets the template configuration.
        /// </summary>
        /// <returns></returns>
        public async Task<SearchResults<DocumentTemplate>> GetDocumentTemplates(TemplateSearch searchModel)
        {
            // Result of the template search. It stays null only if the response body is JSON null.
            SearchResults<DocumentTemplate> searchResults = null;

            HttpClient.DefaultRequestHeaders.Authorization =
                     new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                     App.LoginManager.GetAccessToken());
            // Searches are POSTs with a JSON body even though they only read data; the same
            // pattern is used for requisitions, users, clients, accounts, files and invites.
            Uri uri = new Uri(Settings.WebApiBaseUrl + "templates/");
            var content = new StringContent(JsonConvert.SerializeObject(searchModel), Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;
            response = await HttpClient.PostAsync(uri, content);            
            if (response.IsSuccessStatusCode)
            {
                string templateJSON = await response.Content.ReadAsStringAsync();
                searchResults = JsonConvert.DeserializeObject<SearchResults<DocumentTemplate>>(templateJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            } 

            return searchResults;          
        }

        /// <summary>
        /// Gets the template configuration.
        /// </summary>
        /// <returns></returns>
        public async Task<DocumentTemplate> GetDocumentTemplate(string id)
        {
            DocumentTemplate template = null;

            HttpClient.DefaultRequestHeaders.Authorization =
                     new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                     App.LoginManager.GetAccessToken());
            // The id is appended unescaped. A 400 reports the response body, unlike the template
            // search, which reports only the reason phrase.
            Uri uri = new Uri(Settings.WebApiBaseUrl + "templates/"  + id);
            HttpResponseMessage response = null;
            response = await HttpClient.GetAsync(uri);
            if (response.IsSuccessStatusCode)
            {
                string templateJSON = await response.Content.ReadAsStringAsync();
                template = JsonConvert.DeserializeObject<DocumentTemplate>(templateJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                   throw new Exception(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            } 

            return template;          
        }
        #endregion

        #region Accounts
        public async Task<SearchResults<Account>> GetAccounts(AccountSearch searchModel)
        {
            // Account search; failures other than 401 carry the reason phrase only.
            SearchResults<Account> searchResults = null;

            HttpClient.DefaultRequestHeaders.Authorization =
                     new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                     App.LoginManager.GetAccessToken());
            Uri uri = new Uri(Settings.WebApiBaseUrl + "Accounts/");
            var content = new StringContent(JsonConvert.SerializeObject(searchModel), Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;
            response = await HttpClient.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                var accountsJSON = await response.Content.ReadAsStringAsync();
                searchResults = JsonConvert.DeserializeObject<SearchResults<Account>>(accountsJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return searchResults;
        }

        public async Task<Account> GetAccount(string AccountId)
        {
            Account Account = null;

            HttpClient.DefaultRequestHeaders.Authorization =
                     new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                     App.LoginManager.GetAccessToken());
            // A null AccountId concatenates as empty and sends a GET to "Accounts/".
            Uri uri = new Uri(Settings.WebApiBaseUrl + "Accounts/" + AccountId);
            HttpResponseMessage response = null;
            response = await HttpClient.GetAsync(uri);
            if (response.IsSuccessStatusCode)
            {
                var accountJSON = await response.Content.ReadAsStringAsync();
                Account = JsonConvert.DeserializeObject<Account>(accountJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return Account;
        }

        public async Task<Account> CreateAccount(Account Account)
        {
            Account newAccount = null;

            HttpClient.DefaultRequestHeaders.Authorization =
                       new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                       App.LoginManager.GetAccessToken());
            // Posts the account to "Accounts/new" and returns the server's deserialized copy.
            Uri uri = new Uri(Settings.WebApiBaseUrl + "Accounts/new");
            var content = new StringContent(JsonConvert.SerializeObject(Account), Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;
            response = await HttpClient.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                var newAccountJSON = await response.Content.ReadAsStringAsync();
                newAccount = JsonConvert.DeserializeObject<Account>(newAccountJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return newAccount;
        }

        public async Task<bool> UpdateAccount(Account Account)
        {
            bool updated = false;
            // Taken before the header is set; a null Account throws NullReferenceException before
            // any request.
            string accountId = Account.Id;

            HttpClient.DefaultRequestHeaders.Authorization =
                        new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                        App.LoginManager.GetAccessToken());
            Uri uri = new Uri(Settings.WebApiBaseUrl + "Accounts/" + accountId);
            var content = new StringContent(JsonConvert.SerializeObject(Account), Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;
            response = await HttpClient.PutAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                // True is the only value returned; a failed PUT throws instead.
                updated = true;
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return updated;
        }
        #endregion

        #region Payments
        /// <summary>
        /// Create a payment via the API.
        /// </summary>
        /// <param name="payment"></param>
        /// <returns></returns>
        public async Task<PaymentResult> CreatePayment(Payment payment)
        {
            PaymentResult result = null;

            HttpClient.DefaultRequestHeaders.Authorization =
                        new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                        App.LoginManager.GetAccessToken());
            // Posts the payment to "Payments/" and deserializes the PaymentResult from the body on
            // success.
            Uri uri = new Uri(Settings.WebApiBaseUrl + "Payments/");
            var content = new StringContent(JsonConvert.SerializeObject(payment), Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;
            response = await HttpClient.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                var paymentResultJOSN = await response.Content.ReadAsStringAsync();
                result = JsonConvert.DeserializeObject<PaymentResult>(paymentResultJOSN);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return result;
        }

        /// <summary>
        /// Delete a payment via the API.
        /// </summary>
        /// <param name="paymentId"></param>
        /// <returns></returns>
        public async Task<PaymentResult> DeletePayment(string paymentId)
        {
            // Not declared on IBelvevelRestService, so it can only be reached through the concrete
            // class.
            PaymentResult result = null;

            HttpClient.DefaultRequestHeaders.Authorization =
                        new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                        App.LoginManager.GetAccessToken());
            // The id is appended unescaped to form the DELETE target.
            Uri uri = new Uri(Settings.WebApiBaseUrl + "Payments/" + paymentId);
            HttpResponseMessage response = null;
            response = await HttpClient.DeleteAsync(uri);
            if (response.IsSuccessStatusCode)
            {
                // Unlike DeleteClient, the body of a successful DELETE is kept and deserialized
                // into a PaymentResult.
                var paymentResultJSON = await response.Content.ReadAsStringAsync();
                result = JsonConvert.DeserializeObject<PaymentResult>(paymentResultJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return result;
        }
        #endregion

        #region Email
        public async Task<bool> SendEmail(EmailRequest request)
        {
            // True only after a success status; a 401, a 400 (carrying the body text) or any other
            // failure throws.
            bool successful = false;

            HttpClient.DefaultRequestHeaders.Authorization =
                       new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                       App.LoginManager.GetAccessToken());
            // Sends a prebuilt email request to "Email/send"; the template variant below uses
            // "Email/send/template".
            Uri uri = new Uri(Settings.WebApiBaseUrl + "Email/send");
            var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;
            response = await HttpClient.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                successful = true;
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    throw new Exception(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return successful;
        }

        public async Task<bool> SendEmailTemplate(TemplateEmailRequest request)
        {
            // Same result rule as SendEmail: true, or an exception.
            bool successful = false;

            HttpClient.DefaultRequestHeaders.Authorization =
                       new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                       App.LoginManager.GetAccessToken());
            Uri uri = new Uri(Settings.WebApiBaseUrl + "Email/send/template");
            var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;
            response = await HttpClient.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                successful = true;
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    throw new Exception(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return successful;
        }
        #endregion

        #region My Files
        public async Task<SearchResults<MyFileBase>> GetMyFiles(MyFileSearch searchModel)
        {
            // File search, with the same shape as GetClientMyFiles but filtered by the posted
            // search model instead of a client id.
            SearchResults<MyFileBase> results = null;
            HttpClient.DefaultRequestHeaders.Authorization =
                     new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                     App.LoginManager.GetAccessToken());
            Uri uri = new Uri(Settings.WebApiBaseUrl + "MyFiles/");
            var content = new StringContent(JsonConvert.SerializeObject(searchModel), Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;
            response = await HttpClient.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                var myFileSearchResultsJSON = await response.Content.ReadAsStringAsync();
                results = JsonConvert.DeserializeObject<SearchResults<MyFileBase>>(myFileSearchResultsJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return results;
        }

        public async Task<MyFile> GetMyFile(string myFileId)
        {
            MyFile myFile = null;
            HttpClient.DefaultRequestHeaders.Authorization =
                     new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                     App.LoginManager.GetAccessToken());
            // A GET by id; failures other than 401 report only the reason phrase.
            Uri uri = new Uri(Settings.WebApiBaseUrl + "MyFiles/" + myFileId);
            HttpResponseMessage response = null;
            response = await HttpClient.GetAsync(uri);
            if (response.IsSuccessStatusCode)
            {
                var myFileMyFilesJSON = await response.Content.ReadAsStringAsync();
                myFile = JsonConvert.DeserializeObject<MyFile>(myFileMyFilesJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return myFile;
        }

        public async Task<MyFile> CreateMyFile(MyFile myFile)
        {
            MyFile newMyFile = null;
            HttpClient.DefaultRequestHeaders.Authorization =
                     new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                     App.LoginManager.GetAccessToken());
            // Posts the file to "MyFiles/new" and returns what the server sends back.
            Uri uri = new Uri(Settings.WebApiBaseUrl + "MyFiles/new");
            var content = new StringContent(JsonConvert.SerializeObject(myFile), Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;
            response = await HttpClient.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                var myFileMyFilesJSON = await response.Content.ReadAsStringAsync();
                newMyFile = JsonConvert.DeserializeObject<MyFile>(myFileMyFilesJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return newMyFile;
        }

        public async Task<bool> UpdateMyFile(MyFile myFile)
        {
            bool updated = false;

            HttpClient.DefaultRequestHeaders.Authorization =
                       new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                       App.LoginManager.GetAccessToken());
            // myFile.Id is read inline, so a null myFile throws NullReferenceException here, after
            // the header has already been set but before any request is sent.
            Uri uri = new Uri(Settings.WebApiBaseUrl + "MyFiles/" + myFile.Id);
            var content = new StringContent(JsonConvert.SerializeObject(myFile), Encoding.UTF8, "application/json");
            HttpResponseMessage response = await HttpClient.PutAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                updated = true;
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return updated;
        }
        #endregion

        #region Access Invite
        public async Task<AccessInvite> CreateAccessInvite(AccessInvite accessInvite)
        {
            AccessInvite newAccessInvite = null;
            HttpClient.DefaultRequestHeaders.Authorization =
                        new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                        App.LoginManager.GetAccessToken());
            Uri uri = new Uri(Settings.WebApiBaseUrl + "accessinvites/new");
            // A null invite is sent as an empty body, still labelled application/json, instead of
            // failing to serialize.
            var content = new StringContent(null != accessInvite ? JsonConvert.SerializeObject(accessInvite) : string.Empty, Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;
            response = await HttpClient.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                var newAccessInviteJSON = await response.Content.ReadAsStringAsync();
                newAccessInvite = JsonConvert.DeserializeObject<AccessInvite>(newAccessInviteJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    // A 400 from invite creation reports the response body, so server-side
                    // validation text reaches the caller.
                    throw new Exception(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return newAccessInvite;
        }

        public async Task<SearchResults<AccessInvite>> GetAccessInvites(AccessInviteSearch searchModel)
        {
            // Invite search; non-401 failures carry only the reason phrase.
            SearchResults<AccessInvite> results = null;
            HttpClient.DefaultRequestHeaders.Authorization =
                     new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                     App.LoginManager.GetAccessToken());
            Uri uri = new Uri(Settings.WebApiBaseUrl + "AccessInvites/");
            var content = new StringContent(JsonConvert.SerializeObject(searchModel), Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;
            response = await HttpClient.PostAsync(uri, content);            
            if (response.IsSuccessStatusCode)
            {
                var accessInviteSearchResultsJSON = await response.Content.ReadAsStringAsync();
                results = JsonConvert.DeserializeObject<SearchResults<AccessInvite>>(accessInviteSearchResultsJSON);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            } 

            return results;
        }

        public async Task<bool> UpdateAccessInvite(AccessInvite accessInvite)
        {
            bool updated = false;

            HttpClient.DefaultRequestHeaders.Authorization =
                       new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer",
                       App.LoginManager.GetAccessToken());
            // accessInvite.Id is read inline; a null invite throws NullReferenceException before
            // the request is sent.
            Uri uri = new Uri(Settings.WebApiBaseUrl + "AccessInvites/" + accessInvite.Id);
            var content = new StringContent(JsonConvert.SerializeObject(accessInvite), Encoding.UTF8, "application/json");
            HttpResponseMessage response = await HttpClient.PutAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                updated = true;
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new SecurityException(response.ReasonPhrase);
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }

            return updated;
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Turns a response into a model or an exception. The class constraint allows the null
        /// return below.
        /// </summary>
        private async Task<M> HandleResponse<M>(HttpResponseMessage response)
            where M : class
        {
            if (response.IsSuccessStatusCode)
            {
                return await DeserializeModelFromResponse<M>(response);
            }
            else
            {
                await HandleErrorResponse(response);
            }

            // Reached only to satisfy C#'s rule that every path returns a value;
            // HandleErrorResponse throws on every path.
            return null;
        }

        /// <summary>
        /// Reads the whole body as a string and lets Newtonsoft.Json map it onto M; an empty body
        /// gives null.
        /// </summary>
        private async Task<M> DeserializeModelFromResponse<M>(HttpResponseMessage response)
        {
            var responseString = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<M>(responseString);
        }

        /// <summary>
        /// Always throws: a SecurityException for 401; otherwise an Exception carrying the Error
        /// model's Message, or the reason phrase when the body parses to null.
        /// </summary>
        async Task HandleErrorResponse(HttpResponseMessage response)
        {
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                throw new SecurityException(response.ReasonPhrase);
            }
            else
            {
                // The same parsing as in the success path is applied to the error body. A body
                // that is not JSON therefore throws a Newtonsoft parse exception rather than
                // either exception below.
                var error = await DeserializeModelFromResponse<Error>(response);
                if (error != null)
                {
                    throw new Exception(error.Message);
                }
                else
                {
                    throw new Exception(response.ReasonPhrase);
                }
            }
        }
        #endregion

        public void Dispose()
        {
            // Goes through the property, so if no request was ever made, this first builds the
            // client and resolves the handler, then disposes it. The handler itself stays alive
            // because the client was created with disposeHandler set to false.
            HttpClient.Dispose();
        }
    }
}
