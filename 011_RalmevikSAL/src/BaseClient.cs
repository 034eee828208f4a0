/*
 * Abstract base for Flurl-based REST clients. The constructor configures the Flurl client kept for
 * the base URL with a JSON Accept header, the configured timeout and an error listener. Subclasses
 * supply path assembly, default query parameters and auth headers through three abstract hooks,
 * which RequestDataAsync and DownloadFileAsync call for each request. HandleApiErrorAsync turns
 * failures into NetworkException when offline, or into SALException for Flurl HTTP errors.
 */
using Cie.Common.Mobile.Services;
using Flurl;
using Flurl.Http;
using Flurl.Http.Configuration;
using Ralmevik.SAL.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using static Cie.Common.Mobile.Extensions.FlurlExtensions;
using static Cie.Common.Mobile.Extensions.UrlExtensions;

namespace Ralmevik.SAL
{
    public abstract class BaseClient : AbstractRestService, IClient
    {
        protected readonly IConnectionStatusProvider ConnectionStatus;
        protected readonly IEnvironmentConfig Configuration;
        protected readonly ISecureStorageProvider SecureStorage;

        protected TimeSpan DefaultTimeout => Configuration.DefaultTimeout;

        protected BaseClient(Uri baseUrl, IEnvironmentConfig configuration, ISecureStorageProvider secureStorage, IConnectionStatusProvider connectionStatusProvider) : base(baseUrl)
        {
            Configuration = configuration;
            SecureStorage = secureStorage;
            ConnectionStatus = connectionStatusProvider;

            // ConfigureClient acts on the client Flurl keeps for this base URL, so instances that
            // share a URL reconfigure one client; the guards below stop headers and listeners from
            // stacking.
            FlurlHttp.ConfigureClient(baseUrl.ToString(), client =>
            {
                // With no Accept header, FirstOrDefault returns a default tuple whose Value is
                // null, so the header is added; an existing Accept, matched case-insensitively, is
                // kept as it is.
                if (string.IsNullOrEmpty(client.Headers.FirstOrDefault(x => x.Name.Equals("Accept", StringComparison.InvariantCultureIgnoreCase)).Value))
                {
                    client.Headers.Add("Accept", "application/json");
                }

                // The timeout is reapplied on each construction, so the last instance built for a
                // URL sets it, for example 120 seconds with DevEnvironment instead of the
                // 30-second base default.
                client
                    .WithTimeout(configuration.DefaultTimeout)
                    .Configure(settings =>
                    {
                        // If the shared client already has an async error handler, none is added,
                        // so an earlier registration stays in effect for later instances.
                        if (settings.OnErrorAsync == null)
                        {
                            settings.AddErrorListener(HandleApiErrorAsync);
                        }
                    });
            });
        }

        /// <summary>
        /// Every verb goes through AssemblePathSegments, SetDefaultParameters and
        /// SetAuthAndApiHeader. For GET, body is ignored. Any other verb, such as HEAD,
        /// throws synchronously before a Task exists.
        /// </summary>
        protected virtual Task<T> RequestDataAsync<T>(EndpointDefinitions.EndpointDefinition endpoint, HttpMethod httpMethod, string[] segments = null, Dictionary<string, string> queryParams = null, object body = null, CancellationToken token = default)
        {
            // Arguments evaluate left to right, so AssemblePathSegments runs before
            // SetDefaultParameters; SetAuthAndApiHeader is handed over as a callback, not called
            // here.
            if (httpMethod == HttpMethod.Get) return GetApiRequestAsync<T>(AssemblePathSegments(endpoint, segments), SetDefaultParameters(queryParams), request => SetAuthAndApiHeader(request, endpoint), token);
            if (httpMethod == HttpMethod.Post) return PostApiRequestAsync<T>(body, AssemblePathSegments(endpoint, segments), SetDefaultParameters(queryParams), request => SetAuthAndApiHeader(request, endpoint), token);
            if (httpMethod == HttpMethod.Put) return PutApiRequestAsync<T>(body, AssemblePathSegments(endpoint, segments), SetDefaultParameters(queryParams), request => SetAuthAndApiHeader(request, endpoint), token);
            if (httpMethod == HttpMethod.Delete) return DeleteApiRequestAsync<T>(body, AssemblePathSegments(endpoint, segments), SetDefaultParameters(queryParams), request => SetAuthAndApiHeader(request, endpoint), token);
            if (httpMethod == HttpMethod.Patch) return PatchApiRequestAsync<T>(body, AssemblePathSegments(endpoint, segments), SetDefaultParameters(queryParams), request => SetAuthAndApiHeader(request, endpoint), token);

            // HttpMethod equality ignores case in the method name, so a custom HttpMethod("post")
            // still matches Post before this throw is reached.
            throw new ArgumentException($"Http Method {httpMethod.Method} not supported yet.");
        }

        /// <summary>
        /// This overload returns no result and has no GET branch, so a GET throws ArgumentException
        /// here, and no response body is deserialized.
        /// </summary>
        protected virtual Task RequestDataAsync(EndpointDefinitions.EndpointDefinition endpoint, HttpMethod httpMethod, string[] segments = null, Dictionary<string, string> queryParams = null, object body = null,
            CancellationToken token = default)
        {
            if (httpMethod == HttpMethod.Post) return PostApiRequestAsync(body, AssemblePathSegments(endpoint, segments), SetDefaultParameters(queryParams), request => SetAuthAndApiHeader(request, endpoint), token);
            if (httpMethod == HttpMethod.Put) return PutApiRequestAsync(body, AssemblePathSegments(endpoint, segments), SetDefaultParameters(queryParams), request => SetAuthAndApiHeader(request, endpoint), token);
            if (httpMethod == HttpMethod.Delete) return DeleteApiRequestAsync(body, AssemblePathSegments(endpoint, segments), SetDefaultParameters(queryParams), request => SetAuthAndApiHeader(request, endpoint), token);
            if (httpMethod == HttpMethod.Patch) return PatchApiRequestAsync(body, AssemblePathSegments(endpoint, segments), SetDefaultParameters(queryParams), request => SetAuthAndApiHeader(request, endpoint), token);

            throw new ArgumentException($"Http Method {httpMethod.Method} not supported yet.");
        }

        /// <summary>
        /// queryParams arrives as null when the caller omits it, so overrides must handle null; the
        /// returned dictionary is what gets sent.
        /// </summary>
        protected abstract Dictionary<string, string> SetDefaultParameters(Dictionary<string, string> queryParams);

        /// <summary>
        /// pathSegments is null when the caller passes none; the returned segments form the request
        /// path below the base URL.
        /// </summary>
        protected abstract IEnumerable<string> AssemblePathSegments(EndpointDefinitions.EndpointDefinition endpoint, IEnumerable<string> pathSegments);

        /// <summary>
        /// Builds the URL itself from BaseUri, the assembled segments and the raw queryParams, so
        /// SetDefaultParameters is not applied to downloads.
        /// </summary>
        protected async Task DownloadFileAsync(EndpointDefinitions.EndpointDefinition endpoint, string filePathWithNameAndExtension, string[] pathSegments = null, Dictionary<string, string> queryParams = null, CancellationToken cancellationToken = default)
        {
            var combined = AssemblePathSegments(endpoint, pathSegments);
            var url = new Url(BaseUri).AppendPathAndQuery(combined, queryParams);

            // The file is opened only after the response stream arrives, FileMode.Create
            // overwrites any existing file, and both streams are disposed even if the copy throws.
            using (var httpStream = await (await SetAuthAndApiHeader(url, endpoint)).GetAsync().ReceiveStream())
            using (var fileStream = new FileStream(filePathWithNameAndExtension, FileMode.Create))
            {
                await httpStream.CopyToAsync(fileStream);
            }
        }

        protected abstract Task<IFlurlRequest> SetAuthAndApiHeader(Url url, EndpointDefinitions.EndpointDefinition endpoint);

        /// <summary>
        /// Being offline takes priority, so even an HTTP error response becomes NetworkException;
        /// otherwise only FlurlHttpException is wrapped, and other exception types pass through
        /// unchanged.
        /// </summary>
        protected virtual Task HandleApiErrorAsync(FlurlCall call)
        {
            if (!ConnectionStatus.IsConnectedToInternet()) call.Exception = new NetworkException("No Internet Connection!");
            else if (call.Exception is FlurlHttpException apiException) call.Exception = new SALException(apiException.Call.HttpRequestMessage, apiException.Call.HttpResponseMessage, apiException, null);

            return Task.CompletedTask;
        }

        /// <summary>
        /// Same mapping as HandleApiErrorAsync for a synchronous signature; keep both in step when
        /// changing either.
        /// </summary>
        protected virtual void HandleApiErrorSync(FlurlCall call)
        {
            if (!ConnectionStatus.IsConnectedToInternet()) call.Exception = new NetworkException("No Internet Connection!");
            else if (call.Exception is FlurlHttpException apiException) call.Exception = new SALException(apiException.Call.HttpRequestMessage, apiException.Call.HttpResponseMessage, apiException, null);
        }
    }
}
