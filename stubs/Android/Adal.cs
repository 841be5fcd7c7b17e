// Stand-in for the Android flavour of ADAL (Microsoft.IdentityModel.Clients.ActiveDirectory), a
// sign-in service: AcquireTokenAsync asks the person at the device (StandIns.SignInDevice.Ask with
// "Azure AD") for the account and answers with a token for it; a cancel fails as ADAL does.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using StandIns;

namespace Microsoft.IdentityModel.Clients.ActiveDirectory
{
    public interface IPlatformParameters { }

    public class PlatformParameters : IPlatformParameters
    {
        // The activity would host the sign-in screen; the device stand-in asks instead.
        public PlatformParameters(global::Android.App.Activity callerActivity) { }
    }

    public class AdalException : Exception
    {
        public AdalException(string errorCode, string message) : base(message) => ErrorCode = errorCode;
        public string ErrorCode { get; }
    }

    public class TokenCacheItem
    {
        public string Authority { get; set; }
    }

    public class TokenCache
    {
        // One cache for the app, shared by every context, as on a phone.
        public static TokenCache DefaultShared { get; } = new TokenCache();

        readonly List<TokenCacheItem> items = new List<TokenCacheItem>();

        public IEnumerable<TokenCacheItem> ReadItems() => items.ToArray();

        public void Clear() => items.Clear();

        internal void Add(TokenCacheItem item) => items.Add(item);
    }

    public class UserInfo
    {
        public string UniqueId { get; set; }
        public string DisplayableId { get; set; }
        public string GivenName { get; set; }
        public string FamilyName { get; set; }
    }

    public class AuthenticationResult
    {
        public string AccessToken { get; set; }
        public string AccessTokenType { get; set; }
        public DateTimeOffset ExpiresOn { get; set; }
        public bool ExtendedLifeTimeToken { get; set; }
        public string IdToken { get; set; }
        public string TenantId { get; set; }
        public UserInfo UserInfo { get; set; }

        public string CreateAuthorizationHeader() => AccessTokenType + " " + AccessToken;
    }

    public class AuthenticationContext
    {
        public AuthenticationContext(string authority) => Authority = authority;

        public string Authority { get; }
        public TokenCache TokenCache => TokenCache.DefaultShared;

        public async Task<AuthenticationResult> AcquireTokenAsync(string resource, string clientId, Uri redirectUri, IPlatformParameters parameters)
        {
            var account = SignInDevice.Ask == null ? null : await SignInDevice.Ask("Azure AD");
            if (account == null)
                throw new AdalException("authentication_canceled", "The sign-in was canceled.");
            var result = new AuthenticationResult
            {
                AccessToken = "aad-" + account.Id,
                AccessTokenType = "Bearer",
                ExpiresOn = DateTimeOffset.UtcNow.AddHours(1),
                IdToken = "aad-id-" + account.Id,
                TenantId = "common",
                UserInfo = new UserInfo { UniqueId = account.Id, DisplayableId = account.Email, GivenName = account.FirstName, FamilyName = account.LastName }
            };
            TokenCache.Add(new TokenCacheItem { Authority = Authority });
            return result;
        }
    }
}
