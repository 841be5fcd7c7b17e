/*
 * Declares the asynchronous operations the app uses against its web API, grouped by area:
 * requisitions, users, authentication, clients, document templates, accounts, payments, email,
 * personal files and access invites. BelvevelRestService implements each of them as one HTTP
 * request. Searches take a search model and return a SearchResults page. Create methods return the
 * object the server sends back. Update methods return a bool.
 */
using Belvevel.Models;
using Belvevel.Models.Security;
using System.Threading.Tasks;

namespace Belvevel.Interfaces
{
    public interface IBelvevelRestService
    {
        // Requisitions
        Task<SearchResults<RequisitionSearchResult>> GetRequisitions(RequisitionSearch searchModel);
        Task<Requisition> GetRequisition(string requisitionId);
        Task<Requisition> CreateRequisition(Requisition requisition);
        /// <summary>
        /// In the shown implementation this completes with true on success; any failed status
        /// throws instead of returning false.
        /// </summary>
        Task<bool> UpdateRequisition(Requisition requisition);

        // Users
        Task<SearchResults<User>> GetUsers(UserSearch searchModel);
        /// <summary>
        /// Takes no id; the implementation sends only the current bearer token with the request.
        /// </summary>
        Task<User> GetUser();
        Task<User> CreateUser(User user);
        Task<bool> UpdateUser(User user);

        // Auth
        Task<AuthenticateResponse> Authenticate(UserLoginInfo loginInfo);

        // Clients
        Task<SearchResults<ClientSearchResult>> GetClients(ClientSearch searchModel);
        Task<SearchResults<MyFileBase>> GetClientMyFiles(string clientId);
        Task<Client> GetClient(string clientId);
        /// <summary>
        /// Overload without an id, for the client tied to the current token; the overload above
        /// fetches a client by its id.
        /// </summary>
        Task<Client> GetClient();
        Task<Client> CreateClient(Client client);
        /// <summary>
        /// Unlike CreateClient, the implementation sets no Authorization header before posting to
        /// the signup path.
        /// </summary>
        Task<Client> CreateClientPending(Client client);
        Task<bool> UpdateClient(Client client);
        /// <summary>
        /// Completes without a value; failure is reported only by exception.
        /// </summary>
        Task DeleteClient(string clientId);
        Task<Client> MergeClients(string copyToClientId, string copyFromClientId);
        /// <summary>
        /// The implementation sends both passwords in the JSON body of the request, not in the URL.
        /// </summary>
        Task ResetPassword(string clientId, string oldPassword, string newPassword);
        Task ForgotPassword(string userName);

        // Document Templates
        Task<SearchResults<DocumentTemplate>> GetDocumentTemplates(TemplateSearch searchModel);
        Task<DocumentTemplate> GetDocumentTemplate(string id);

        // Accounts
        Task<SearchResults<Account>> GetAccounts(AccountSearch searchModel);
        Task<Account> GetAccount(string AccountId);
        Task<Account> CreateAccount(Account Account);
        Task<bool> UpdateAccount(Account Account);

        // Payments
        Task<PaymentResult> CreatePayment(Payment payment);

        // Email
        Task<bool> SendEmail(EmailRequest request);
        Task<bool> SendEmailTemplate(TemplateEmailRequest request);

        // My Files
        Task<SearchResults<MyFileBase>> GetMyFiles(MyFileSearch searchModel);
        Task<MyFile> GetMyFile(string myFileId);
        Task<MyFile> CreateMyFile(MyFile myFile);
        Task<bool> UpdateMyFile(MyFile myFile);

        // Access Invite
        Task<AccessInvite> CreateAccessInvite(AccessInvite accessInvite);
        Task<SearchResults<AccessInvite>> GetAccessInvites(AccessInviteSearch searchModel);
        Task<bool> UpdateAccessInvite(AccessInvite accessInvite);
    }
}
