/*
 * Handles sign-in, sign-out and registration of staff users and clients through the REST service
 * of the BelvevelDataService singleton. Each login resets state and creates a new custom login
 * context. A social provider first signs in through its own context, and the email and social id
 * it yields are then passed to the custom context. The custom provider passes the caller's
 * credentials straight to the custom context. After the custom context completes, the user or
 * client is fetched and checked for existence, enabled state and, for custom client logins,
 * account status.
 */
using System;
using System.Security;
using System.Threading.Tasks;

using Belvevel.DataServices;
using Belvevel.Extensions;
using Belvevel.Interfaces;
using Belvevel.Models;
using Belvevel.Models.Security;

namespace Belvevel.Security
{
    /// <summary>
    /// One instance holds one session: every login call overwrites LoginContext, LoginProvider, the
    /// current account and the status, so callers sharing an instance share this state.
    /// </summary>
    public class LoginManager
    {
        /// <summary>
        /// The login methods write this field directly, so LastActionStatus reflects the latest
        /// login outcome without going through its setter.
        /// </summary>
        private LoginActionStatus _loginActionStatus;
        /// <summary>
        /// Read from the singleton on every access rather than captured once.
        /// </summary>
        private IBelvevelRestService _belvevelRestService => BelvevelDataService.Instance.RestService;

        public LoginActionStatus LastActionStatus
        {
            get => _loginActionStatus;
            protected set => _loginActionStatus = value;
        }

        public User CurrentUser { get; set; }

        public Client CurrentClient { get; set; }

        /// <summary>
        /// Set by the social login helpers and cleared by logout; RegisterClientSocial depends on
        /// it being non-null.
        /// </summary>
        public ILoginContext SocialLoginContext { get ; protected set; }

        /// <summary>
        /// Replaced with a new CustomLoginContext at the start of each login; the access-token
        /// methods read from it.
        /// </summary>
        public ILoginContext LoginContext { get ; protected set; }

        public LoginProvider LoginProvider { get ; protected set; }

        /// <summary>
        /// Starts from Canceled, so that status comes back when the social sign-in or the custom
        /// context does not complete, or when a custom call has null or empty loginInfo.
        /// </summary>
        public async Task<LoginActionStatus> LoginUser(LoginProvider provider, UserLoginInfo loginInfo = null)
        {
            _loginActionStatus = LoginActionStatus.Canceled;
            LoginContext = new CustomLoginContext();
            CurrentUser = null;
            this.LoginProvider = provider;

            if (provider != LoginProvider.Custom)
            {
                _loginActionStatus = await LoginUserSocial(provider);

                if (_loginActionStatus == LoginActionStatus.Success)
                {
                    // The social identity is handed on as email plus social id, so both provider
                    // paths finish through the same custom context.
                    await LoginContext.Login(new UserLoginInfo(SocialLoginContext.Email, SocialLoginContext.SocialId));

                    if (LoginContext.IsCompleted)
                    {
                        var user = await _belvevelRestService.GetUser();

                        // A missing user gives UserNotRegistered and a disabled user gives
                        // UserDisabled; only an enabled user is stored and reported as Success.
                        if (user == null)
                            _loginActionStatus = LoginActionStatus.UserNotRegistered;
                        else if (!user.Enabled)
                            _loginActionStatus = LoginActionStatus.UserDisabled;
                        else
                        {
                            CurrentUser = user;
                            _loginActionStatus = LoginActionStatus.Success;
                        }
                    }                    
                }    
            }
            else if(loginInfo != null && loginInfo.IsNotEmpty()) 
            {
                // Custom provider: the caller's credentials go straight to the new custom context.
                await LoginContext.Login(loginInfo);

                if (LoginContext.IsCompleted)
                {
                    var user = await _belvevelRestService.GetUser();
                    
                    if (user == null)
                        _loginActionStatus = LoginActionStatus.UserNotRegistered;
                    else if (!user.Enabled)
                        _loginActionStatus = LoginActionStatus.UserDisabled;
                    else
                    {
                        CurrentUser = user;
                        _loginActionStatus = LoginActionStatus.Success;
                    }
                }
            }

            return _loginActionStatus;
        }

        /// <summary>
        /// Follows LoginUser, with two differences. On the social path, a SecurityException from
        /// the login or the client fetch maps to UserNotRegistered. On the custom path, the account
        /// status must be Approved or PasswordReset; any other status gives Error and leaves
        /// CurrentClient null.
        /// </summary>
        public async Task<LoginActionStatus> LoginClient(LoginProvider provider, UserLoginInfo loginInfo = null)
        {
            _loginActionStatus = LoginActionStatus.Canceled;
            LoginContext = new CustomLoginContext();
            CurrentClient = null;
            this.LoginProvider = provider;

            if (provider != LoginProvider.Custom)
            {
                _loginActionStatus = await LoginClientSocial(provider);
                if (_loginActionStatus == LoginActionStatus.Success)
                {
                    try
                    {
                        await LoginContext.Login(new UserLoginInfo(SocialLoginContext.Email, SocialLoginContext.SocialId));

                        if (LoginContext.IsCompleted)
                        {
                            var client = await _belvevelRestService.GetClient();

                            // Assignment expression: records UserNotRegistered and returns it in
                            // one step.
                            if (client == null)
                                return _loginActionStatus = LoginActionStatus.UserNotRegistered;

                            if (!client.Enabled)
                            {
                                _loginActionStatus = LoginActionStatus.UserDisabled;
                                return _loginActionStatus;
                            }

                            CurrentClient = client;
                            _loginActionStatus = LoginActionStatus.Success;
                        }
                    }
                    catch (SecurityException)
                    {
                        // CurrentClient is only set after the last awaited call, so it stays null
                        // on this path.
                        _loginActionStatus = LoginActionStatus.UserNotRegistered;
                    }                    
                }
            }
            else if (loginInfo != null && loginInfo.IsNotEmpty())
            {
                await LoginContext.Login(loginInfo);

                if (LoginContext.IsCompleted)
                {
                    var client = await _belvevelRestService.GetClient();

                    if (client == null)
                        _loginActionStatus = LoginActionStatus.UserNotRegistered;
                    else if (!client.Enabled)
                        _loginActionStatus = LoginActionStatus.UserDisabled;
                    else if (client.Status == AccountStatus.PasswordReset)
                    {
                        // The client is stored here too, so CurrentClient is set even though the
                        // status is PasswordReset rather than Success.
                        CurrentClient = client;
                        _loginActionStatus = LoginActionStatus.PasswordReset;
                    }
                    else if (client.Status == AccountStatus.Approved)
                    {
                        CurrentClient = client;
                        _loginActionStatus = LoginActionStatus.Success;
                    }
                    else
                        _loginActionStatus = LoginActionStatus.Error;
                }
            }

            return _loginActionStatus;
        }

        /// <summary>
        /// Picks the provider's context; any other provider leaves SocialLoginContext as it was.
        /// Login is called with null credentials, and the result is Success only if the context
        /// reports completion.
        /// </summary>
        protected async Task<LoginActionStatus> LoginClientSocial(LoginProvider provider)
        {
            // figure out login provider
            if (provider == LoginProvider.Facebook)
                SocialLoginContext = new FacebookLoginContext();
            else if (provider == LoginProvider.Apple)
                SocialLoginContext = new AppleLoginContext();
            else if(provider == LoginProvider.AzureActiveDirectory)
                SocialLoginContext = new AADLoginContext();

            _loginActionStatus = LoginActionStatus.Canceled;

            await SocialLoginContext.Login(null);

            if (SocialLoginContext.IsCompleted)
                _loginActionStatus = LoginActionStatus.Success;

            return _loginActionStatus;
        }

        /// <summary>
        /// Clears both current accounts and the social context and resets the status to Canceled.
        /// LoginContext is kept, so the access-token methods still read from the last custom
        /// context.
        /// </summary>
        public async Task LogoutClientSocial()
        {
            if(SocialLoginContext != null)
                await SocialLoginContext.Logout();

            CurrentClient = null;
            CurrentUser = null;
            SocialLoginContext = null;
            LastActionStatus = LoginActionStatus.Canceled;
        }

        /// <summary>
        /// Client logout is just the social logout, which also clears CurrentUser.
        /// </summary>
        public async Task LogoutClient()
        {
            await LogoutClientSocial();
        }

        /// <summary>
        /// Staff users sign in socially only through Azure AD; Facebook and Apple throw
        /// NotImplementedException before this method changes any state.
        /// </summary>
        protected async Task<LoginActionStatus> LoginUserSocial(LoginProvider provider)
        {
            // figure out login provider
            if (provider == LoginProvider.Facebook)
                throw new NotImplementedException();
            else if (provider == LoginProvider.Apple)
                throw new NotImplementedException();
            else if (provider == LoginProvider.AzureActiveDirectory)
                SocialLoginContext = new AADLoginContext();

            _loginActionStatus = LoginActionStatus.Canceled;

            await SocialLoginContext.Login(null);

            if (SocialLoginContext.IsCompleted)
                _loginActionStatus = LoginActionStatus.Success;

            return _loginActionStatus;
        }

        /// <summary>
        /// Clears the same state as LogoutClientSocial.
        /// </summary>
        public async Task LogoutUserSocial()
        {
            if (SocialLoginContext != null)
                await SocialLoginContext.Logout();

            CurrentClient = null;
            CurrentUser = null;
            SocialLoginContext = null;     
            LastActionStatus = LoginActionStatus.Canceled;
        }

        /// <summary>
        /// Waits on the token task through Result; gives null when no login has created a context
        /// or no task is returned, and a faulted task surfaces as AggregateException.
        /// </summary>
        public string GetAccessToken()
        {
            return LoginContext?.GetAccessToken()?.Result;
        }

        /// <summary>
        /// Async form of GetAccessToken: awaits the same task, so a failure surfaces as the task's
        /// own exception.
        /// </summary>
        public async Task<string> GetAccessTokenAsync()
        {
            var tokenTask = LoginContext?.GetAccessToken();
            return tokenTask == null ? null : await tokenTask;
        }
        
        /// <summary>
        /// Needs a prior social login: without SocialLoginContext it records and returns Error. A
        /// created client (non-empty Id) maps Approved to Success and Pending to Pending; every
        /// other result is Error. Only the missing-context Error is stored in LastActionStatus.
        /// </summary>
        public async Task<LoginActionStatus> RegisterClientSocial(string email, string firstName, string lastName)
        {
            if (SocialLoginContext == null)
                return _loginActionStatus = LoginActionStatus.Error;

            var result = await _belvevelRestService.CreateClientPending(SocialLoginContext.CreateClientModel(email, firstName, lastName));

            if (result != null && !String.IsNullOrEmpty(result.Id))
            {
                if (result.Status == AccountStatus.Approved)
                    return LoginActionStatus.Success;
                else if (result.Status == AccountStatus.Pending)
                    return LoginActionStatus.Pending;
            }

            return LoginActionStatus.Error;
        }

        /// <summary>
        /// Sends an enabled, pending client whose UserName and Email are both the email and whose
        /// Name joins the names with a space; "Ann" and "Lee" give "Ann Lee". Results map as in
        /// RegisterClientSocial, and the status is returned without being stored.
        /// </summary>
        public async Task<LoginActionStatus> RegisterClient(string email, string firstName, string lastName, string password)
        {
            var result = await _belvevelRestService.CreateClientPending(new Client()
            {
                UserName = email,
                Email = email,
                Name = string.Format("{0} {1}", firstName, lastName),
                Enabled = true,
                Status = AccountStatus.Pending,
                Password = password
            });

            if (result != null && !String.IsNullOrEmpty(result.Id))
            {
                if (result.Status == AccountStatus.Approved)
                    return LoginActionStatus.Success;
                else if (result.Status == AccountStatus.Pending)
                    return LoginActionStatus.Pending;
                else
                    return LoginActionStatus.Error;
            }

            return LoginActionStatus.Error;
        }
    }
}
