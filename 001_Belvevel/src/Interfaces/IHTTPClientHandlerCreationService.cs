using System.Net.Http;

namespace Belvevel.Interfaces
{
    /// <summary>
    /// HTTP handlers made by the platform head.
    /// </summary>
    public interface IHTTPClientHandlerCreationService
    {
        HttpClientHandler GetInsecureHandler();
        HttpClientHandler GetDefaultHandler();
    }
}
