using System.Threading.Tasks;
using Belvevel.Models.Security;

namespace Belvevel.Interfaces
{
    /// <summary>
    /// Azure AD sign-in, done by the platform head.
    /// </summary>
    public interface IAuthenticator
    {
        Task<AzureAuthenticateResponse> Authenticate(string authority, string resource, string clientId, string returnUri);
        Task ClearToken(string authority);
    }
}
