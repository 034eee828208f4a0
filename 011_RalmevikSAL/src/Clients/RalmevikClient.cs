/*
 * Specializes the base HTTP client for the service by building request paths from the endpoint's
 * base URL and resource, adding basic auth and customer headers to each request, and turning
 * failed Flurl calls into typed exceptions based on status code. Both the header setup and the
 * handling of 401/410 errors read the "Session" entry from secure storage, so the session stored
 * there decides which customer headers are sent and which auth type an error reports. Errors and
 * statuses not mapped here go to the base class handler.
 */
using Flurl;
using Flurl.Http;
using Ralmevik.DTO.Responses;
using static Ralmevik.SAL.EndpointDefinitions;
using Ralmevik.SAL.Exceptions;
using Ralmevik.SAL.Interfaces;
using Ralmevik.SAL.Models;
using Ralmevik.SAL.Tools;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralmevik.SAL.Clients
{
    public abstract class RalmevikClient : BaseClient
    {
        public RalmevikClient(Uri baseUrl, IEnvironmentConfig configuration, ISecureStorageProvider secureStorage, IConnectionStatusProvider connectionStatusProvider) : 
            base(baseUrl, configuration, secureStorage, connectionStatusProvider) { }

        /// <summary>
        /// Sets non required fields to their default, to avoid errors in the services due to them not being present.
        /// </summary>
        protected override Dictionary<string, string> SetDefaultParameters(Dictionary<string, string> queryParams)
        {
            // A null dictionary becomes a new empty one. A non-null dictionary is returned as the
            // same instance, with no entries added.
            if (queryParams == null)
                queryParams = new Dictionary<string, string>();
            return queryParams;
        }

        /// <summary>
        /// In testing uses the URL of this app. This function exists to ensure that the correct endpoint is still reached in this situation
        /// </summary>
        protected override IEnumerable<string> AssemblePathSegments(EndpointDefinition endpoint, IEnumerable<string> pathSegments)
        {
            // Segments always come out in this order: BaseUrl, Resource, then the caller's
            // segments. For example, base "api", resource "orders" and segments ["42"] give api,
            // orders, 42.
            List<string> debugRoute = new List<string>() {
                    endpoint.BaseUrl,
                    endpoint.Resource
                };
            // Null or empty pathSegments leave only the two endpoint segments.
            if (pathSegments != null && pathSegments.Any())
            {
                debugRoute.AddRange(pathSegments);
            }
            return debugRoute;
        }

        /// <summary>
        /// Handles Errors by Unwrapping Errors with Unwrapped Errors and throwing custom Exceptions in certain cases <br />
        /// <c>UnauthorizedException</c> - StatusCode = 401
        /// </summary>
        protected override async Task HandleApiErrorAsync(FlurlCall call)
        {

            // Only FlurlHttpException is remapped. Any other exception goes straight to the base
            // handler in the else branch.
            if (call.Exception is FlurlHttpException flure)
            {
                // Catch Deserialization Exceptions and wrap them in an Object containing the RequestMessage Object if possible
                if (flure.InnerException is JsonException deserializeError)
                {
                    // A JSON deserialization failure replaces the exception before the response
                    // body is read, and the early return skips the status mapping below.
                    call.Exception = new DataContractException(flure.Call.HttpRequestMessage, flure.Call.HttpResponseMessage, deserializeError);
                    return; 
                }

                // Unwrapping Errors for further Evaluation
                var errorContent = await flure.GetResponseStringAsync().ConfigureAwait(false);

                // StatusCode is null when no response arrived, for example on a timeout. Null
                // matches no case and falls through to default.
                switch (flure.Call.HttpResponseMessage?.StatusCode)
                {
                    // Validation Error
                    case System.Net.HttpStatusCode.UnprocessableEntity:
                        call.Exception = new UnprocessableEntityException(flure.Call.HttpRequestMessage, flure.Call.HttpResponseMessage, flure, await flure.GetResponseStringAsync()
                            .ConfigureAwait(false));
                        break;
                    // Authentication Exception
                    case System.Net.HttpStatusCode.Unauthorized:
                    // 410 Gone is treated the same as 401 Unauthorized.
                    case System.Net.HttpStatusCode.Gone:
                        // Find Wanted AuthType to pass on in exception
                        Session session = await SecureStorage.RetrieveAsync<Session>("Session").ConfigureAwait(false);
                        // AuthType falls back to Guest when there is no stored session or
                        // customer.
                        call.Exception = new UnauthorizedException(flure.Call.HttpRequestMessage, flure.Call.HttpResponseMessage, flure, errorContent)
                        {
                            AuthType = session?.Customer?.AuthType ?? DTO.Salesforce.AuthTypeEnum.Guest
                        };
                        break;
                    case System.Net.HttpStatusCode.NotFound:
                        call.Exception = new NotFoundException(flure.Call.HttpRequestMessage, flure.Call.HttpResponseMessage, flure,
                            errorContent);
                        break;

                    //Forbidden
                    case System.Net.HttpStatusCode.Forbidden:
                        call.Exception = new ForbiddenExeption(flure.Call.HttpRequestMessage, flure.Call.HttpResponseMessage, flure,
                            errorContent);
                        break;

                    case System.Net.HttpStatusCode.InternalServerError:
                        call.Exception = new InternalServerExcpetion(flure.Call.HttpRequestMessage, flure.Call.HttpResponseMessage, flure,
                            errorContent);
                        break;
                    // This covers statuses not listed above, as well as calls that have no
                    // response at all.
                    default:
                        // A cancelled operation, typically a timeout, becomes
                        // RequestTimeoutException. Every other unmapped failure is left to the
                        // base class.
                        if (flure.InnerException is OperationCanceledException)
                        {
                            call.Exception = new RequestTimeoutException(flure.Call.HttpRequestMessage, flure.Call.HttpResponseMessage, (flure.InnerException as OperationCanceledException));
                        }
                        else 
                        {
                            await base.HandleApiErrorAsync(call).ConfigureAwait(false);
                        }
                        break;
                };
            }
            else
            {
                await base.HandleApiErrorAsync(call).ConfigureAwait(false);
            };
        }

        /// <summary>
        /// Builds the request for the given url. Basic auth always uses the configured credentials,
        /// whether or not a session exists, and the customer headers are added only when the stored
        /// session has the matching values.
        /// </summary>
        protected override async Task<IFlurlRequest> SetAuthAndApiHeader(Url url, EndpointDefinition endpoint)
        {
            IFlurlRequest flurlRequest = new FlurlRequest(url ) ;
            var session = await SecureStorage.RetrieveAsync<Session>("Session").ConfigureAwait(false);
            // With no stored session, the request carries basic auth only, without DDP_email or
            // DDP_ID.
            if (session == null)
            {
                return flurlRequest.WithBasicAuth(Configuration.BoomiUser, Configuration.BoomiPassword);
            }

            if (!string.IsNullOrEmpty(session.Customer?.Email))
            {
                // The email is PGP-encrypted before it is sent. If encryption throws, the error is
                // caught and the request continues without the DDP_email header.
                try
                {
                    var email = PgpEncryptionUtility.Encrypt(session.Customer?.Email);
                    flurlRequest = flurlRequest.WithHeader("DDP_email", email);
                }
                catch (Exception)
                {
                }
            }
            // The customer ID is sent as-is, without encryption, and only when it is non-empty.
            if (!string.IsNullOrEmpty(session.Customer?.CRelateCustomerID))
            {
                flurlRequest = flurlRequest.WithHeader("DDP_ID", session.Customer.CRelateCustomerID);
            }

            // Headers added above stay on the request and basic auth is layered on last.
            return flurlRequest.WithBasicAuth(Configuration.BoomiUser, Configuration.BoomiPassword);
        }

    }




}
