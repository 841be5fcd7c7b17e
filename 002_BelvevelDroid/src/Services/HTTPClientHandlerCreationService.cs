/*
 * Supplies HttpClientHandler instances to shared code through the
 * IHTTPClientHandlerCreationService dependency. The default handler is an Android native handler
 * that, on every request, replaces any Authorization header with a Bearer token from the app's
 * login manager and then sends the request on. The second handler and the hostname verifier
 * override the SSL hooks and pass each call to the base or default implementation.
 */
using System.Net.Http;
using Android.Net;
using Belvevel.Interfaces;
using Xamarin.Android.Net;
using Javax.Net.Ssl;
using System.Threading;
using System.Threading.Tasks;
using Belvevel.Droid.Services;

[assembly: Xamarin.Forms.Dependency(typeof(HTTPClientHandlerCreationService))]

namespace Belvevel.Droid.Services
{
    public class HTTPClientHandlerCreationService : IHTTPClientHandlerCreationService
    {
        public HttpClientHandler GetInsecureHandler()
        {
            return new IgnoreSSLClientHandler();
        }

        public HttpClientHandler GetDefaultHandler()
        {
            return new AuthenticatedHttpClientHandler();
        }

        internal class AuthenticatedHttpClientHandler : AndroidClientHandler
        {
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // The token is read on each send, so a token obtained after the handler was built
                // is still used.
                var authToken = App.LoginManager.GetAccessToken();
                // Removing before adding leaves exactly one Authorization header; a caller-set
                // value would otherwise stay alongside the Bearer one.
                request.Headers.Remove("Authorization");
                request.Headers.Add("Authorization", "Bearer " + authToken);
                HttpResponseMessage response = default(HttpResponseMessage);
                response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
                return response;
            }
        }

        internal class IgnoreSSLClientHandler : AndroidClientHandler
        {
            protected override SSLSocketFactory ConfigureCustomSSLSocketFactory(HttpsURLConnection connection)
            {
                return base.ConfigureCustomSSLSocketFactory(connection);
            }

            protected override IHostnameVerifier GetSSLHostnameVerifier(HttpsURLConnection connection)
            {
                return base.GetSSLHostnameVerifier(connection);
            }
        }

        internal class IgnoreSSLHostnameVerifier : Java.Lang.Object, IHostnameVerifier
        {
            public bool Verify(string hostname, ISSLSession session)
            {
                return HttpsURLConnection.DefaultHostnameVerifier.Verify(hostname, session);
            }
        }
    }
}
