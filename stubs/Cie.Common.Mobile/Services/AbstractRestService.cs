// Stand-in for the in-house helper library's AbstractRestService (Cie.Common.Mobile.Services):
// a REST base that builds the URL from a base URI, path segments and query values, lets the
// subclass attach auth and headers, sends the request through Flurl.Http, and throws the
// exception an error listener put into the call.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Cie.Common.Mobile.Extensions;
using Flurl;
using Flurl.Http;

namespace Cie.Common.Mobile.Services
{
    public abstract class AbstractRestService
    {
        protected AbstractRestService(Uri baseUri)
        {
            BaseUri = baseUri;
        }

        public Uri BaseUri { get; }

        protected async Task<T> GetApiRequestAsync<T>(IEnumerable<string> pathSegments, Dictionary<string, string> queryParameters,
            Func<Url, Task<IFlurlRequest>> setAuth, CancellationToken cancellationToken = default)
        {
            var request = await BuildRequestAsync(pathSegments, queryParameters, setAuth).ConfigureAwait(false);
            try
            {
                return await request.GetJsonAsync<T>(cancellationToken).ConfigureAwait(false);
            }
            catch (FlurlHttpException ex) when (IsReplaced(ex))
            {
                throw ex.Call.Exception;
            }
        }

        protected Task<T> PostApiRequestAsync<T>(object body, IEnumerable<string> pathSegments, Dictionary<string, string> queryParameters,
            Func<Url, Task<IFlurlRequest>> setAuth, CancellationToken cancellationToken = default)
            => SendAsync<T>(HttpMethod.Post, body, pathSegments, queryParameters, setAuth, cancellationToken);

        protected Task<T> PutApiRequestAsync<T>(object body, IEnumerable<string> pathSegments, Dictionary<string, string> queryParameters,
            Func<Url, Task<IFlurlRequest>> setAuth, CancellationToken cancellationToken = default)
            => SendAsync<T>(HttpMethod.Put, body, pathSegments, queryParameters, setAuth, cancellationToken);

        protected Task<T> DeleteApiRequestAsync<T>(object body, IEnumerable<string> pathSegments, Dictionary<string, string> queryParameters,
            Func<Url, Task<IFlurlRequest>> setAuth, CancellationToken cancellationToken = default)
            => SendAsync<T>(HttpMethod.Delete, body, pathSegments, queryParameters, setAuth, cancellationToken);

        protected Task<T> PatchApiRequestAsync<T>(object body, IEnumerable<string> pathSegments, Dictionary<string, string> queryParameters,
            Func<Url, Task<IFlurlRequest>> setAuth, CancellationToken cancellationToken = default)
            => SendAsync<T>(HttpMethod.Patch, body, pathSegments, queryParameters, setAuth, cancellationToken);

        protected Task PostApiRequestAsync(object body, IEnumerable<string> pathSegments, Dictionary<string, string> queryParameters,
            Func<Url, Task<IFlurlRequest>> setAuth, CancellationToken cancellationToken = default)
            => SendAsync(HttpMethod.Post, body, pathSegments, queryParameters, setAuth, cancellationToken);

        protected Task PutApiRequestAsync(object body, IEnumerable<string> pathSegments, Dictionary<string, string> queryParameters,
            Func<Url, Task<IFlurlRequest>> setAuth, CancellationToken cancellationToken = default)
            => SendAsync(HttpMethod.Put, body, pathSegments, queryParameters, setAuth, cancellationToken);

        protected Task DeleteApiRequestAsync(object body, IEnumerable<string> pathSegments, Dictionary<string, string> queryParameters,
            Func<Url, Task<IFlurlRequest>> setAuth, CancellationToken cancellationToken = default)
            => SendAsync(HttpMethod.Delete, body, pathSegments, queryParameters, setAuth, cancellationToken);

        protected Task PatchApiRequestAsync(object body, IEnumerable<string> pathSegments, Dictionary<string, string> queryParameters,
            Func<Url, Task<IFlurlRequest>> setAuth, CancellationToken cancellationToken = default)
            => SendAsync(HttpMethod.Patch, body, pathSegments, queryParameters, setAuth, cancellationToken);

        private async Task<IFlurlRequest> BuildRequestAsync(IEnumerable<string> pathSegments, Dictionary<string, string> queryParameters,
            Func<Url, Task<IFlurlRequest>> setAuth)
        {
            var url = new Url(BaseUri).AppendPathAndQuery(pathSegments, queryParameters);
            return setAuth != null ? await setAuth(url).ConfigureAwait(false) : new FlurlRequest(url);
        }

        private async Task<IFlurlResponse> SendRawAsync(HttpMethod method, object body, IEnumerable<string> pathSegments,
            Dictionary<string, string> queryParameters, Func<Url, Task<IFlurlRequest>> setAuth, CancellationToken cancellationToken)
        {
            var request = await BuildRequestAsync(pathSegments, queryParameters, setAuth).ConfigureAwait(false);
            try
            {
                // A null body goes out without content; anything else as JSON.
                return body == null
                    ? await request.SendAsync(method, null, cancellationToken).ConfigureAwait(false)
                    : await request.SendJsonAsync(method, body, cancellationToken).ConfigureAwait(false);
            }
            catch (FlurlHttpException ex) when (IsReplaced(ex))
            {
                throw ex.Call.Exception;
            }
        }

        private async Task<T> SendAsync<T>(HttpMethod method, object body, IEnumerable<string> pathSegments,
            Dictionary<string, string> queryParameters, Func<Url, Task<IFlurlRequest>> setAuth, CancellationToken cancellationToken)
        {
            var response = await SendRawAsync(method, body, pathSegments, queryParameters, setAuth, cancellationToken).ConfigureAwait(false);
            try
            {
                return await response.GetJsonAsync<T>().ConfigureAwait(false);
            }
            catch (FlurlHttpException ex) when (IsReplaced(ex))
            {
                throw ex.Call.Exception;
            }
        }

        /// <summary>
        /// An error listener may put its own exception into the call in place of Flurl's; the
        /// request methods then throw that one.
        /// </summary>
        private static bool IsReplaced(FlurlHttpException ex)
        {
            return ex.Call?.Exception != null && !ReferenceEquals(ex.Call.Exception, ex) && !ReferenceEquals(ex.Call.Exception, ex.InnerException);
        }

        private async Task SendAsync(HttpMethod method, object body, IEnumerable<string> pathSegments,
            Dictionary<string, string> queryParameters, Func<Url, Task<IFlurlRequest>> setAuth, CancellationToken cancellationToken)
        {
            using (await SendRawAsync(method, body, pathSegments, queryParameters, setAuth, cancellationToken).ConfigureAwait(false))
            {
            }
        }
    }
}
