using Galsazo.Common.Mobile.Extensions;
using Flurl;
using Flurl.Http;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Clients;
using Ralmevik.SAL.Interfaces;
using Ralmevik.SAL.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Ralmevik.SAL.Salesforce
{
    /// <summary>
    /// Customer accounts, sign-in and session, addresses, baskets, orders and saved payment
    /// instruments, all under the customers endpoint.
    /// </summary>
    public class CustomerClient : SalesforceClient, ICustomerClient
    {
        public const string AuthSegment = "auth";
        public const string TrustedSystemSegment = "trustedsystem";
        public const string PasswordSegment = "password";
        public const string ActionsSegment = "actions";
        public const string CreateResetTokenSegment = "create_reset_token";
        public const string ResetSegment = "reset";
        public const string AddressesSegment = "addresses";
        public const string BasketsSegment = "baskets";
        public const string OrdersSegment = "orders";
        public const string PasswordResetSegment = "password_reset";
        public const string PaymentInstrumentsSegment = "payment_instruments";
        public const string ItemsSegment = "items";
        public const string PurchasesSegment = "purchases";

        public const string StartQuery = "start";
        public const string CountQuery = "count";
        public const string PaymentMethodIdQuery = "payment_method_id";
        public const string CrossSitesQuery = "cross-sites";
        public const string FromQuery = "from";
        public const string UntilQuery = "until";
        public const string StatusQuery = "search_status_filter";
        public const string ExpandQuery = "expand";

        /// <summary>
        /// Constructor for the client
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="secureStorage"></param>
        /// <param name="connectionStatusProvider"></param>
        public CustomerClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage, IConnectionStatusProvider connectionStatusProvider) : base(configuration, secureStorage, connectionStatusProvider)
        {

        }
        #region Salesforce Auth

        /// <summary>
        /// Register the current user as a customer
        /// </summary>
        /// <param name="body"></param>
        /// <param name="token"></param>
        /// <returns>Task of type Customer</returns>
        public Task<Customer> RegisterAsync(CustomerRegistration body, CancellationToken token = default(CancellationToken))
        {
            // Registration sends the client id as a query pair, unlike the other customer calls
            // that go through RequestDataAsync without it.
            return RequestDataAsync<Customer>(EndpointDefinitions.Customers, HttpMethod.Post, queryParams: new Dictionary<string, string>() { { ClientIdPair.Key, ClientIdPair.Value } }, body: body, token: token);
        }

        /// <summary>
        /// Login the current user with an email and password
        /// </summary>
        /// <param name="email"></param>
        /// <param name="passwod"></param>
        /// <param name="token"></param>
        /// <returns>Task of type Session</returns>
        public async Task<Session> LoginAsync(string email, string passwod, CancellationToken token = default(CancellationToken))
        {
            // Sign-in calls build the request with Flurl directly rather than RequestDataAsync,
            // because the session has to be read from the response Authorization header.
            var query = new Dictionary<string, string> { { ClientIdPair.Key, ClientIdPair.Value } };
            var segments = new string[] { AuthSegment };

            // Email and password go as basic auth credentials, while the body only names the auth
            // type.
            // Flurl rethrows its own exception; the one the error listener mapped (a wrong password
            // is Unauthorized) rides on the call, and that is what the sign-in screens handle.
            IFlurlResponse response;
            try
            {
                response = await new Url(BaseUri).AppendPathAndQuery(AssemblePathSegments(EndpointDefinitions.Customers, segments), query)
                                        .WithBasicAuth(email, passwod)
                                        .PostJsonAsync(new AuthRequest { Type = AuthRequestTypeEnum.Credentials }, token);
            }
            catch (FlurlHttpException ex) when (ex.Call?.Exception is SALException mapped)
            {
                // Refused credentials are a registered sign-in's failure, whatever session is stored.
                if (mapped is UnauthorizedException unauthorized)
                    unauthorized.AuthType = AuthTypeEnum.Registered;
                throw mapped;
            }

            // The body is read as the customer, and the session token comes from the headers in
            // OnApplicationSessionStarted.
            var customer = JsonConvert.DeserializeObject<Customer>(await response.ResponseMessage.Content.ReadAsStringAsync());
            // Returns null when the response carries no Bearer Authorization header.
            return OnApplicationSessionStarted(response.ResponseMessage, customer);
        }

        /// <summary>
        /// Use this method to refresh the authentication token for the customer.  You must be logged in before calling this.
        /// </summary>
        /// <param name="token"></param>
        /// <returns>Task of type Session</returns>
        public async Task<Session> RefreshTokenAsync(CancellationToken token = default(CancellationToken))
        {
            var queryParams = new Dictionary<string, string> { { ClientIdPair.Key, ClientIdPair.Value } };
            var segments = new string[] { AuthSegment };
            var request = new AuthRequest { Type = AuthRequestTypeEnum.Refresh };
            // Uses the stored session's token, so a session must have been saved under "Session"
            // first; with none stored, session.Token throws.
            var session = await SecureStorage.RetrieveAsync<Session>("Session");

            // The full stored header value, including the Bearer prefix, is sent back as the
            // Authorization header.
            var response = await new Url(BaseUri).AppendPathAndQuery(AssemblePathSegments(EndpointDefinitions.Customers, segments), queryParams)
                                        .WithHeader("Authorization", session.Token)
                                        .PostJsonAsync(request, token);

            var customer = JsonConvert.DeserializeObject<Customer>(await response.ResponseMessage.Content.ReadAsStringAsync());
            return OnApplicationSessionStarted(response.ResponseMessage, customer);
        }

        /// <summary>
        /// Login a guest user.  Useful if they want to add items to their basket before logging in.
        /// </summary>
        /// <param name="token"></param>
        /// <returns>Task of type Session</returns>
        public async Task<Session> LoginGuestAsync(CancellationToken token = default(CancellationToken))
        {
            var queryParams = new Dictionary<string, string> { { ClientIdPair.Key, ClientIdPair.Value } };
            var segments = new string[] { AuthSegment };
            var request = new AuthRequest { Type = AuthRequestTypeEnum.Guest };

            // Guest sign-in sends no credentials; the server issues a token for an anonymous
            // shopper.
            var response = await new Url(BaseUri).AppendPathAndQuery(AssemblePathSegments(EndpointDefinitions.Customers, segments), queryParams)
                                        .PostJsonAsync(request, token);

            var customer = JsonConvert.DeserializeObject<Customer>(await response.ResponseMessage.Content.ReadAsStringAsync());
            return OnApplicationSessionStarted(response.ResponseMessage, customer);
        }

        /// <summary>
        /// Lougout the current customer.  This clears any authentication tokens.
        /// </summary>
        /// <param name="token"></param>
        /// <returns>Task</returns>
        public Task LogoutAsync(CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { AuthSegment };
            // Only asks the server to end the session; nothing is removed from secure storage
            // here.
            return RequestDataAsync(EndpointDefinitions.Customers, HttpMethod.Delete, segments: segments, token: token);
        }

        #endregion

        #region CustomerAddress

        /// <summary>
        /// Delete the customer's address
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="addressName"></param>
        /// <param name="token"></param>
        /// <returns>Task</returns>
        public Task DeleteCustomerAddressAsync(string customerId, string addressName, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { customerId, AddressesSegment, addressName };
            return RequestDataAsync(EndpointDefinitions.Customers, HttpMethod.Delete, segments: segments, token: token);
        }

        /// <summary>
        /// Get a list of customer addresses
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="start"></param>
        /// <param name="count"></param>
        /// <param name="token"></param>
        /// <returns>Task of type CustomerAddressResult</returns>
        public Task<CustomerAddressResult> GetAllAddressesAsync(string customerId, int start, int count = 10, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { customerId, AddressesSegment };
            // Start is the zero-based offset and count the page size, so start 20 with count 10
            // asks for the third page.
            var query = new Dictionary<string, string>
            {
                {StartQuery, start.ToString() },
                {CountQuery, count.ToString() }
            };

            return RequestDataAsync<CustomerAddressResult>(EndpointDefinitions.Customers, HttpMethod.Get, segments: segments, queryParams: query, token: token);
        }

        /// <summary>
        /// Returns the customer address with the specified address name
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="addressName"></param>
        /// <param name="token"></param>
        /// <returns>Task of type CustomerAddress</returns>
        public Task<CustomerAddress> GetAddressAsync(string customerId, string addressName, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { customerId, AddressesSegment, addressName };
            return RequestDataAsync<CustomerAddress>(EndpointDefinitions.Customers, HttpMethod.Get, segments: segments, token: token);
        }

        /// <summary>
        /// Update the customer address with the expected address name
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="addressName"></param>
        /// <param name="body"></param>
        /// <param name="token"></param>
        /// <returns>Task of type CustomerAddress</returns>
        public Task<CustomerAddress> UpdateAddressAsync(string customerId, string addressName, CustomerAddress body, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { customerId, AddressesSegment, addressName };
            return RequestDataAsync<CustomerAddress>(EndpointDefinitions.Customers, HttpMethod.Patch, segments: segments, body: body, token: token);
        }

        /// <summary>
        /// Create a customer address in an expected customer address book. The customer address book must already exist for the specified customer. 
        /// The customer address book will not be created for the customer in the request body.  When authenticating, use PostCustomersAuthTrustedsystem.
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="body"></param>
        /// <param name="token"></param>
        /// <returns>Task of type CustomerAddress</returns>
        public Task<CustomerAddress> CreateAddressAsync(string customerId, CustomerAddress body, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { customerId, AddressesSegment };
            return RequestDataAsync<CustomerAddress>(EndpointDefinitions.Customers, HttpMethod.Post, segments: segments, body: body, token: token);
        }

        #endregion

        #region Customer Baskets

        /// <summary>
        /// Get a list of customer baskets
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="token"></param>
        /// <returns>Task of type BasketsResult</returns>
        public Task<BasketsResult> GetBasketsAsync(string customerId, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { customerId, BasketsSegment };
            return RequestDataAsync<BasketsResult>(EndpointDefinitions.Customers, HttpMethod.Get, segments: segments, token: token);
        }

        #endregion

        #region Customer Orders

        /// <summary>
        /// Get a list of customer orders
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="start"></param>
        /// <param name="count"></param>
        /// <param name="crossSites"></param>
        /// <param name="from"></param>
        /// <param name="until"></param>
        /// <param name="status"></param>
        /// <param name="token"></param>
        /// <returns>Task of type CustomerOrderResult</returns>
        public Task<CustomerOrderResult> GetOrdersAsync(string customerId, int start, int count = 10, bool crossSites = false, DateTime? from = null, DateTime? until = null, List<OrderStatusEnum> status = null, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { customerId, OrdersSegment };
            // Booleans are lowercased because bool.ToString gives "True" or "False".
            var query = new Dictionary<string, string>
            {
                {StartQuery, start.ToString() },
                {CountQuery, count.ToString() },
                {CrossSitesQuery, crossSites.ToString().ToLower() }
            };
            if (from != null)
            {
                // The date is converted to UTC first, as its literal Z says.
                query[FromQuery] = from.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");
            }

            if (until != null)
            {
                query[UntilQuery] = until.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");
            }

            // An empty status list is treated like null, so no filter is sent rather than an empty
            // one.
            if (status != null && status.Any())
            {
                // Status names are lowercased and comma joined, for example two statuses become
                // "new,completed".
                query[StatusQuery] = string.Join(",", status.ConvertAll(x => x.ToString().ToLower()));
            }

            return RequestDataAsync<CustomerOrderResult>(EndpointDefinitions.Customers, HttpMethod.Get, segments: segments, queryParams: query, token: token);
        }

        #endregion

        #region Customer Payment Instruments

        /// <summary>
        /// Delete the payment instrument for the customer
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="paymentInstrumentId"></param>
        /// <param name="token"></param>
        /// <returns>Task</returns>
        public Task DeletePaymentInstrumentAsync(string customerId, string paymentInstrumentId, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { customerId, PaymentInstrumentsSegment, paymentInstrumentId };
            return RequestDataAsync(EndpointDefinitions.Customers, HttpMethod.Delete, segments: segments, token: token);
        }

        /// <summary>
        /// Get a list of customer payment instruments
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="paymentMethodId"></param>
        /// <param name="token"></param>
        /// <returns>Task of type CustomerPaymentInstrumentResult</returns>
        public Task<CustomerPaymentInstrumentResult> GetAllPaymentInstrumentsAsync(string customerId, string paymentMethodId = null, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { customerId, PaymentInstrumentsSegment };
            // Payment method id is always added, even when null, to filter instruments by method.
            var query = new Dictionary<string, string> { { PaymentMethodIdQuery, paymentMethodId } };

            return RequestDataAsync<CustomerPaymentInstrumentResult>(EndpointDefinitions.Customers, HttpMethod.Get, segments: segments, queryParams: query, token: token);
        }

        /// <summary>
        /// Get the specified payment instrument
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="paymentInstrumentId"></param>
        /// <param name="token"></param>
        /// <returns>Task of type CustomerPaymentInstrument</returns>
        public Task<CustomerPaymentInstrument> GetPaymentInstrumentAsync(string customerId, string paymentInstrumentId, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { customerId, PaymentInstrumentsSegment, paymentInstrumentId };
            return RequestDataAsync<CustomerPaymentInstrument>(EndpointDefinitions.Customers, HttpMethod.Get, segments: segments, token: token);
        }

        #endregion

        #region Customer

        /// <summary>
        /// Get the customer with the expected id
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="expand"></param>
        /// <param name="token"></param>
        /// <returns>Task of type Customer</returns>
        public Task<Customer> GetCustomerAsync(string customerId, List<string> expand = null, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { customerId };
            Dictionary<string, string> query = null;

            // Expand is only sent when a list is given; an empty list sends an empty value.
            if (expand != null)
            {
                query = new Dictionary<string, string> { [ExpandQuery] = string.Join(",", expand) };
            }
            return RequestDataAsync<Customer>(EndpointDefinitions.Customers, HttpMethod.Get, segments: segments, queryParams: query, token: token);
        }

        /// <summary>
        /// Updates the customer information
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="body"></param>
        /// <param name="token"></param>
        /// <returns>Task of type Customer</returns>
        public Task<Customer> UpdateCustomerAsync(string customerId, Customer body, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { customerId };
            return RequestDataAsync<Customer>(EndpointDefinitions.Customers, HttpMethod.Patch, segments: segments, body: body, token: token);
        }

        #endregion

        #region Unsupported Routes

        /// <summary>
        /// Log a customer in using a trusted system. Trusted System Authentication is only available if you have a passwordless login setup with Salesforce CC.
        /// </summary>
        /// <param name="body"></param>
        /// <param name="token"></param>
        /// <returns>Task of type Customer</returns>
        public Task<Customer> PostCustomersAuthTrustedsystemAsync(TrustedSystemAuthRequest body, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { AuthSegment, TrustedSystemSegment };
            return RequestDataAsync<Customer>(EndpointDefinitions.Customers, HttpMethod.Post, segments: segments, body: body, token: token);
        }

        /// <summary>
        /// Reset Password for a customer
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="token"></param>
        /// <returns>Task</returns>
        public Task ResetPasswordAsync(string customerId, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { customerId, PasswordResetSegment };
            // The response is read as a Customer but the caller only receives a plain Task.
            return RequestDataAsync<Customer>(EndpointDefinitions.Customers, HttpMethod.Post, segments: segments, token: token);
        }

        /// <summary>
        /// Create a payment instrument for the expected customer
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="body"></param>
        /// <param name="token"></param>
        /// <returns>Task of type CustomerPaymentInstrument</returns>
        public Task<CustomerPaymentInstrument> CreatePaymentInstrumentAsync(string customerId, CustomerPaymentInstrumentRequest body, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { customerId, PaymentInstrumentsSegment };
            return RequestDataAsync<CustomerPaymentInstrument>(EndpointDefinitions.Customers, HttpMethod.Post, segments: segments, body: body, token: token);
        }

        /// <summary>
        /// Create a reset token used for forgot password
        /// </summary>
        /// <param name="body"></param>
        /// <param name="token"></param>
        /// <returns>Task of type ResetPasswordTokenResult</returns>
        public Task<ResetPasswordTokenResult> ForgotPasswordAsync(ResetPasswordTokenRequest body, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { PasswordSegment, ActionsSegment, CreateResetTokenSegment };
            return RequestDataAsync<ResetPasswordTokenResult>(EndpointDefinitions.Customers, HttpMethod.Post, segments: segments, body: body, token: token);
        }

        /// <summary>
        /// Reset a customers password
        /// </summary>
        /// <param name="body"></param>
        /// <param name="token"></param>
        /// <returns>Task</returns>
        public Task ResetPasswordAsync(ResetPasswordRequest body, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { PasswordSegment, ActionsSegment, ResetSegment };
            return RequestDataAsync<Customer>(EndpointDefinitions.Customers, HttpMethod.Post, segments: segments, body: body, token: token);
        }

        /// <summary>
        /// Update the customer password
        /// </summary>
        /// <param name="body"></param>
        /// <param name="token"></param>
        /// <returns>Task</returns>
        public Task PostCustomersPasswordResetAsync(PasswordReset body, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { PasswordResetSegment };
            return RequestDataAsync<Customer>(EndpointDefinitions.Customers, HttpMethod.Post, segments: segments, body: body, token: token);
        }

        /// <summary>
        /// Change the customer password
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="body"></param>
        /// <param name="token"></param>
        /// <returns>Task</returns>
        public Task UpdatePasswordAsync(string customerId, PasswordChangeRequest body, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { customerId, PasswordSegment };
            return RequestDataAsync<Customer>(EndpointDefinitions.Customers, HttpMethod.Put, segments: segments, body: body, token: token);
        }

        #endregion

        /// <summary>
        /// Builds a session from the Bearer token in the response header; returns null if there is
        /// none.
        /// </summary>
        private Session OnApplicationSessionStarted(HttpResponseMessage message, Customer customer)
        {
            Session session = null;
            if (message.Headers.TryGetValues("Authorization", out var authHeaders))
            {
                var authorization = authHeaders.FirstOrDefault();
                if (authorization != null && authorization.Contains("Bearer"))
                {
                    var handler = new JwtSecurityTokenHandler();
                    // Strips the word Bearer and the following space to leave the raw JWT for
                    // parsing.
                    var token = (authorization.Substring($"Bearer".Length).Trim());
                    // Throws if the header value is not a well formed JWT.
                    var jwtSecurityToken = handler.ReadJwtToken(token);
                    var timout = 30d; // get default time before token expiration - default is 30 minutes
                    var expTime = jwtSecurityToken.Claims?.FirstOrDefault(c => c.Type == "exp")?.Value;
                    var iat = jwtSecurityToken.Claims?.FirstOrDefault(c => c.Type == "iat")?.Value;
                    if (expTime != null && iat != null)
                    {
                        // Failed parses leave zero, which makes the span below zero or negative
                        // when both fail, so the 30 minute default is kept.
                        double.TryParse(iat, out var startInSec);
                        double.TryParse(expTime, out var endInSec);

                        // custom time in minutes
                        var validTimeInSec = endInSec - startInSec;
                        if (validTimeInSec > 0) { timout = validTimeInSec / 60; }
                    }
                    session = new Session
                    {
                        Token = authorization,
                        CustomerId = customer.CustomerId,
                        StartTime = jwtSecurityToken.IssuedAt,
                        ExpireTime = jwtSecurityToken.IssuedAt.AddMinutes((int)timout),
                        Customer = customer
                    };

                }
            }

            return session;
        }
    }
}
