/*
 * Signs a user in to Azure Active Directory with ADAL and copies the result into the app's
 * AzureAuthenticateResponse. It is registered as the Xamarin.Forms IAuthenticator dependency.
 * Authenticate uses the authority of the first cached token when the cache has one, and passes the
 * current activity so ADAL can show its interactive sign-in. ClearToken empties the token cache
 * and the WebView cookies, so the next Authenticate starts without a stored session.
 */
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using System.Threading.Tasks;
using System;
using Xamarin.Forms;
using System.Linq;
using Android.Webkit;
using Belvevel.Droid.Services;
using Belvevel.Interfaces;
using Belvevel.Models.Security;
using Belvevel.Services;
using Plugin.CurrentActivity;

[assembly: Dependency(typeof(AuthenticateService))]
namespace Belvevel.Droid.Services
{
    public class AuthenticateService : IAuthenticator
    {
        public async Task<AzureAuthenticateResponse> Authenticate(string authority, string resource, string clientId,string returnUri)
        {
            try
            {
                var authContext = new AuthenticationContext(authority);
                // A non-empty cache means an earlier sign-in, and its recorded authority replaces
                // the one passed in, so later sign-ins target the same authority.
                if (authContext.TokenCache.ReadItems().Any())
                    authContext = new AuthenticationContext(authContext.TokenCache.ReadItems().First().Authority);
                var platformParam = new PlatformParameters((CrossCurrentActivity.Current.Activity));
                AuthenticationResult result = await authContext.AcquireTokenAsync(resource, clientId, new Uri(returnUri),platformParam);
                AzureAuthenticateResponse response = new AzureAuthenticateResponse
                {
                    AuthHeader = result.CreateAuthorizationHeader(),
                    AccessToken = result.AccessToken,
                    AccessTokenType = result.AccessTokenType,
                    ExpiresOn = result.ExpiresOn,
                    ExtendedLifetimeToken = result.ExtendedLifeTimeToken,
                    IdToken = result.IdToken,
                    TenantId = result.TenantId
                };
                // User details go into the nested Profile object after construction, taken from
                // the result's UserInfo.
                response.Profile.UniqueId = result.UserInfo.UniqueId;
                response.Profile.GivenName = result.UserInfo.GivenName;
                response.Profile.FamilyName = result.UserInfo.FamilyName;
                response.Profile.DisplayableId = result.UserInfo.DisplayableId;
                return response;
            }           
            catch (Exception ex)
            {
                // Any exception is shown to the user as an alert with its message, and the caller
                // gets null instead of an exception.
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Accept");
                return null;
            }
        }

        public async Task ClearToken(string authority)
        {
            await Task.Run(() => 
            { 
                // A fresh context on the given authority is used only to reach its token cache and
                // clear it.
                var cl = new AuthenticationContext(authority);
                cl.TokenCache.Clear();
                // Removing cookies also clears the web sign-in session, so the next prompt does
                // not reuse it.
                CookieManager.Instance.RemoveAllCookies(null);
                return;
            });
        }
    }
}
