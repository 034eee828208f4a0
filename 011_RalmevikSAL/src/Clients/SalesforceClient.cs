/*
 * Shared base for Salesforce clients. It lays out paths as base URL, API version, resource and
 * then any extra segments, and puts client_id into every default parameter set. It builds requests
 * that carry the stored session token and a channel header. When a call fails, HandleApiErrorAsync
 * replaces the call's exception: cancellations become RequestTimeoutException, and 401 responses
 * become SalesforceUnauthorizedException tagged with the stored customer's auth type. A recognised
 * fault type in the error body becomes the matching typed exception, and anything else goes to
 * BaseClient's handler. The session is read from secure storage under "Session" on each request
 * and each 401, so signing in or out shows up on the next call.
 */
using Flurl;
using Flurl.Http;
using Ralmevik.DTO.Salesforce;
using static Ralmevik.SAL.EndpointDefinitions;
using Ralmevik.SAL.Models;
using Ralmevik.SAL.Salesforce;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using IConnectionStatusProvider = Ralmevik.SAL.Interfaces.IConnectionStatusProvider;

namespace Ralmevik.SAL.Clients
{
    /// <summary>
    /// Abstract, so it is used through subclasses such as GiftCertificateClient, which calls
    /// ToFlurlRequest and ClientIdPair directly to build its own request.
    /// </summary>
    public abstract class SalesforceClient : BaseClient
    {
        /// <summary>
        /// Pairs the client_id key with configuration.SalesforceClientId. It is set once in the
        /// constructor and read by SetDefaultParameters and by subclasses that set the query
        /// parameter themselves.
        /// </summary>
        protected readonly KeyValuePair<string, string> ClientIdPair;

        /// <summary>
        /// BaseClient is given configuration.BaseSalesforceUrl as its base address; the other
        /// arguments are passed through unchanged.
        /// </summary>
        protected SalesforceClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage, IConnectionStatusProvider connectionStatusProvider) : base(configuration.BaseSalesforceUrl, configuration, secureStorage, connectionStatusProvider)
        {
            ClientIdPair = new KeyValuePair<string, string>("client_id", configuration.SalesforceClientId);
        }

        /// <summary>
        /// Returns the same dictionary it was given, so the caller's dictionary gains client_id
        /// too; a null argument gets a fresh dictionary instead. Assigning through the indexer
        /// overwrites a client_id already present rather than throwing on the duplicate key. For
        /// example, {"q": "x", "client_id": "old"} comes back as {"q": "x", "client_id":
        /// &lt;configured id&gt;}.
        /// </summary>
        protected override Dictionary<string, string> SetDefaultParameters(Dictionary<string, string> queryParams)
        {
            if (queryParams == null)
            {
                queryParams = new Dictionary<string, string>();
            }

            queryParams[ClientIdPair.Key] = ClientIdPair.Value;

            return queryParams;
        }

        /// <summary>
        /// The three endpoint parts always come first, in this order. For an endpoint with BaseUrl
        /// b, APIVersion v and Resource r, and segments ["42", "items"], the result is [b, v, r,
        /// "42", "items"]. With null or empty segments it is just [b, v, r].
        /// </summary>
        protected override IEnumerable<string> AssemblePathSegments(EndpointDefinition endpoint, IEnumerable<string> pathSegments)
        {
            var pathParams = new List<string> { endpoint.BaseUrl, endpoint.APIVersion, endpoint.Resource };

            if (pathSegments != null && pathSegments.Any())
            {
                pathParams.AddRange(pathSegments);
            }

            return pathParams;
        }

        /// <summary>
        /// The order of checks matters. Cancellation is handled before any body is read, and
        /// parsing comes before the status check, so a 401 with an unreadable body ends as
        /// SALException. The 401 check comes before the fault-type switch, so an unauthorized
        /// response is never mapped to a typed fault. Exceptions that are not FlurlHttpException
        /// skip all of this and go straight to the base handler.
        /// </summary>
        protected override async Task HandleApiErrorAsync(FlurlCall call)
        {
            var exception = call.Exception;

            if (exception is FlurlHttpException flurlException)
            {
                // TaskCanceledException derives from OperationCanceledException, so it is caught
                // here as well. The original cancellation is kept as the inner exception of the
                // RequestTimeoutException.
                if (flurlException.InnerException is OperationCanceledException operationCanceledException)
                {
                    call.Exception = new RequestTimeoutException(flurlException.Call.HttpRequestMessage, flurlException.Call.HttpResponseMessage, operationCanceledException);
                    // Each branch that sets call.Exception returns at once, which also skips the
                    // base handler at the end.
                    return;
                }

                SalesforceError error;

                // Reading the body and parsing it share one try. A read failure and malformed JSON
                // are both turned into SALException carrying the underlying error's message, and
                // no status or fault mapping happens afterwards.
                try
                {
                    var errorString = await flurlException.GetResponseStringAsync().ConfigureAwait(false);

                    error = JsonConvert.DeserializeObject<SalesforceError>(errorString);
                }
                catch (Exception deserializeError)
                {
                    call.Exception = new SALException(deserializeError.Message, deserializeError);
                    return;
                }

                // Reached only when the body parsed. The error or its Fault may still be null,
                // hence the fallback message text.
                if (flurlException.Call.HttpResponseMessage.StatusCode == HttpStatusCode.Unauthorized)
                {
                    // Uses the synchronous Retrieve, unlike ToFlurlRequest. With no stored session
                    // or no customer in it, AuthType falls back to Guest.
                    var session = SecureStorage.Retrieve<Session>("Session");
                    call.Exception = new SalesforceUnauthorizedException(error?.Fault?.Message ?? "Salesforce returned unauthorized")
                    {
                        AuthType = session?.Customer?.AuthType ?? AuthTypeEnum.Guest
                    };
                    return;
                }

                // Matches the fault type string against exception class names from nameof, so the
                // server's type must equal the class's simple name exactly, case included. Inside
                // every case, error and error.Fault are non-null: a null anywhere in the chain
                // makes the switch value null, which reaches only default.
                switch (error?.Fault?.Type)
                {
                    case nameof(ShipmentNotFoundExcpetion):
                        call.Exception = new ShipmentNotFoundExcpetion(error.Fault.Message);
                        return;
                    // Most cases below pass only Fault.Message to the new exception, so the HTTP
                    // status and any fault arguments are not carried over. The exceptions are the
                    // coupon, basket-quota, hook and gift-certificate cases.
                    case nameof(InvalidCustomerException):
                        call.Exception = new InvalidCustomerException(error.Fault.Message);
                        return;
                    case nameof(MissingCouponCodeException):
                        call.Exception = new MissingCouponCodeException(error.Fault.Message);
                        return;
                    case nameof(InvalidCouponCodeException):
                        // Also takes the coupon code from the fault's Arguments object, so the
                        // caller can tell which code was rejected.
                        call.Exception = new InvalidCouponCodeException(error.Fault.Message, error.Fault.Arguments.CouponCode);
                        return;
                    case nameof(BasketNotFoundException):
                        call.Exception = new BasketNotFoundException(error.Fault.Message);
                        return;
                    case nameof(CouponItemNotFoundException):
                        call.Exception = new CouponItemNotFoundException(error.Fault.Message);
                        return;
                    case nameof(CustomerBasketsQuotaExceededException):
                        // Also hands over the basket ids listed in the fault's Arguments.
                        call.Exception = new CustomerBasketsQuotaExceededException(error.Fault.Message, error.Fault.Arguments.BasketIds);
                        return;
                    case nameof(CustomerNotFoundException):
                        call.Exception = new CustomerNotFoundException(error.Fault.Message);
                        return;
                    case nameof(InvalidGiftCertificateItemAmountException):
                        call.Exception = new InvalidGiftCertificateItemAmountException(error.Fault.Message);
                        return;
                    case nameof(GiftCertificateItemNotFoundException):
                        call.Exception = new GiftCertificateItemNotFoundException(error.Fault.Message);
                        return;
                    case nameof(InvalidProductIdException):
                        call.Exception = new InvalidProductIdException(error.Fault.Message);
                        return;
                    case nameof(InvalidProductItemException):
                        call.Exception = new InvalidProductItemException(error.Fault.Message);
                        return;
                    case nameof(InvalidProductItemQuantityException):
                        call.Exception = new InvalidProductItemQuantityException(error.Fault.Message);
                        return;
                    case nameof(ProductItemNotAvailableException):
                        call.Exception = new ProductItemNotAvailableException(error.Fault.Message);
                        return;
                    case nameof(InvalidProductTypeException):
                        call.Exception = new InvalidProductTypeException(error.Fault.Message);
                        return;
                    case nameof(InvalidProductOptionItemException):
                        call.Exception = new InvalidProductOptionItemException(error.Fault.Message);
                        return;
                    case nameof(InvalidProductOptionValueItemException):
                        call.Exception = new InvalidProductOptionValueItemException(error.Fault.Message);
                        return;
                    // A different name from CustomerBasketsQuotaExceededException above, so it is
                    // a separate case and keeps only the message, without basket ids.
                    case nameof(BasketQuotaExceededException):
                        call.Exception = new BasketQuotaExceededException(error.Fault.Message);
                        return;
                    case nameof(BonusDiscountLineItemNotFoundException):
                        call.Exception = new BonusDiscountLineItemNotFoundException(error.Fault.Message);
                        return;
                    case nameof(BonusProductQuantityException):
                        call.Exception = new BonusProductQuantityException(error.Fault.Message);
                        return;
                    case nameof(InvalidBonusProductException):
                        call.Exception = new InvalidBonusProductException(error.Fault.Message);
                        return;
                    case nameof(InvalidProductItemIdException):
                        call.Exception = new InvalidProductItemIdException(error.Fault.Message);
                        return;
                    case nameof(InvalidShipmentIdException):
                        call.Exception = new InvalidShipmentIdException(error.Fault.Message);
                        return;
                    case nameof(ProductItemNotFoundException):
                        call.Exception = new ProductItemNotFoundException(error.Fault.Message);
                        return;
                    // Payment, price-adjustment and promotion faults follow, each mapped one to
                    // one by name with only the message kept.
                    case nameof(InvalidPaymentMethodIdException):
                        call.Exception = new InvalidPaymentMethodIdException(error.Fault.Message);
                        return;
                    case nameof(PaymentInstrumentNotFoundException):
                        call.Exception = new PaymentInstrumentNotFoundException(error.Fault.Message);
                        return;
                    case nameof(PaymentInstrumentPermanentlyMaskedException):
                        call.Exception = new PaymentInstrumentPermanentlyMaskedException(error.Fault.Message);
                        return;
                    case nameof(FixedPriceAdjustmentAlreadyExistsException):
                        call.Exception = new FixedPriceAdjustmentAlreadyExistsException(error.Fault.Message);
                        return;
                    case nameof(InvalidPriceAdjustmentLevelException):
                        call.Exception = new InvalidPriceAdjustmentLevelException(error.Fault.Message);
                        return;
                    case nameof(InvalidPromotionIdException):
                        call.Exception = new InvalidPromotionIdException(error.Fault.Message);
                        return;
                    case nameof(SystemPromotionIdException):
                        call.Exception = new SystemPromotionIdException(error.Fault.Message);
                        return;
                    case nameof(TooManyPromotionsException):
                        call.Exception = new TooManyPromotionsException(error.Fault.Message);
                        return;
                    case nameof(PriceAdjustmentLimitExceededException):
                        call.Exception = new PriceAdjustmentLimitExceededException(error.Fault.Message);
                        return;
                    case nameof(InvalidPriceAdjustmentItemIdException):
                        call.Exception = new InvalidPriceAdjustmentItemIdException(error.Fault.Message);
                        return;
                    case nameof(PriceAdjustmentUpdateNotManualException):
                        call.Exception = new PriceAdjustmentUpdateNotManualException(error.Fault.Message);
                        return;
                    case nameof(PriceAdjustmentUpdateAttributeMissingException):
                        call.Exception = new PriceAdjustmentUpdateAttributeMissingException(error.Fault.Message);
                        return;
                    case nameof(PriceAdjustmentUpdateTypeMismatchException):
                        call.Exception = new PriceAdjustmentUpdateTypeMismatchException(error.Fault.Message);
                        return;
                    case nameof(PriceAdjustmentIdNotFoundException):
                        call.Exception = new PriceAdjustmentIdNotFoundException(error.Fault.Message);
                        return;
                    // Shipment and shipping-item faults map the same way. Every case label must be
                    // a distinct string or the switch does not compile, so each fault name appears
                    // once.
                    case nameof(MissingShipmentIdException):
                        call.Exception = new MissingShipmentIdException(error.Fault.Message);
                        return;
                    case nameof(DuplicateShipmentIdException):
                        call.Exception = new DuplicateShipmentIdException(error.Fault.Message);
                        return;
                    case nameof(DuplicateShipmentNoException):
                        call.Exception = new DuplicateShipmentNoException(error.Fault.Message);
                        return;
                    case nameof(InvalidShippingMethodIdException):
                        call.Exception = new InvalidShippingMethodIdException(error.Fault.Message);
                        return;
                    case nameof(MissingShippingMethodIdException):
                        call.Exception = new MissingShippingMethodIdException(error.Fault.Message);
                        return;
                    case nameof(DefaultShipmentDeletionForbiddenException):
                        call.Exception = new DefaultShipmentDeletionForbiddenException(error.Fault.Message);
                        return;
                    case nameof(CustomerAddressIdNotApplicableException):
                        call.Exception = new CustomerAddressIdNotApplicableException(error.Fault.Message);
                        return;
                    case nameof(AddressNotFoundException):
                        call.Exception = new AddressNotFoundException(error.Fault.Message);
                        return;
                    case nameof(BodyDecodingException):
                        call.Exception = new BodyDecodingException(error.Fault.Message);
                        return;
                    case nameof(TypeDecodingException):
                        call.Exception = new TypeDecodingException(error.Fault.Message);
                        return;
                    case nameof(ShippingItemNotFoundException):
                        call.Exception = new ShippingItemNotFoundException(error.Fault.Message);
                        return;
                    case nameof(UnsupportedCurrencyException):
                        call.Exception = new UnsupportedCurrencyException(error.Fault.Message);
                        return;
                    case nameof(InvalidShippingItemIdException):
                        call.Exception = new InvalidShippingItemIdException(error.Fault.Message);
                        return;
                    case nameof(DuplicateShippingItemIdException):
                        call.Exception = new DuplicateShippingItemIdException(error.Fault.Message);
                        return;
                    case nameof(SourceCodeInactiveException):
                        call.Exception = new SourceCodeInactiveException(error.Fault.Message);
                        return;
                    case nameof(SourceCodeNotFoundException):
                        call.Exception = new SourceCodeNotFoundException(error.Fault.Message);
                        return;
                    case nameof(AccessWithoutUserForbiddenException):
                        call.Exception = new AccessWithoutUserForbiddenException(error.Fault.Message);
                        return;
                    case nameof(PropertyConstraintViolationException):
                        call.Exception = new PropertyConstraintViolationException(error.Fault.Message);
                        return;
                    // Matched separately from the ShipmentNotFoundExcpetion case above. The two
                    // labels differ in spelling, so a fault of either name is mapped to its own
                    // class.
                    case nameof(ShipmentNotFoundException):
                        call.Exception = new ShipmentNotFoundException(error.Fault.Message);
                        return;
                    case nameof(StoreNotFoundException):
                        call.Exception = new StoreNotFoundException(error.Fault.Message);
                        return;
                    case nameof(MissingCountryCodeException):
                        call.Exception = new MissingCountryCodeException(error.Fault.Message);
                        return;
                    case nameof(MissingPostalCodeException):
                        call.Exception = new MissingPostalCodeException(error.Fault.Message);
                        return;
                    case nameof(MissingCoordinatesException):
                        call.Exception = new MissingCoordinatesException(error.Fault.Message);
                        return;
                    case nameof(MalformedDistanceUnitException):
                        call.Exception = new MalformedDistanceUnitException(error.Fault.Message);
                        return;
                    case nameof(MissingStartDateException):
                        call.Exception = new MissingStartDateException(error.Fault.Message);
                        return;
                    case nameof(MissingEndDateException):
                        call.Exception = new MissingEndDateException(error.Fault.Message);
                        return;
                    case nameof(EndDateBeforeStartException):
                        call.Exception = new EndDateBeforeStartException(error.Fault.Message);
                        return;
                    case nameof(PromotionNotFoundException):
                        call.Exception = new PromotionNotFoundException(error.Fault.Message);
                        return;
                    // Customer account faults. They reach this switch only when the status is not
                    // 401, since the unauthorized branch returns first.
                    case nameof(MissingEmailException):
                        call.Exception = new MissingEmailException(error.Fault.Message);
                        return;
                    case nameof(MissingLastNameException):
                        call.Exception = new MissingLastNameException(error.Fault.Message);
                        return;
                    case nameof(MissingLoginException):
                        call.Exception = new MissingLoginException(error.Fault.Message);
                        return;
                    case nameof(LoginAlreadyInUseException):
                        call.Exception = new LoginAlreadyInUseException(error.Fault.Message);
                        return;
                    case nameof(InvalidLoginException):
                        call.Exception = new InvalidLoginException(error.Fault.Message);
                        return;
                    case nameof(InvalidPasswordException):
                        call.Exception = new InvalidPasswordException(error.Fault.Message);
                        return;
                    case nameof(MissingPasswordException):
                        call.Exception = new MissingPasswordException(error.Fault.Message);
                        return;
                    case nameof(InvalidEmailException):
                        call.Exception = new InvalidEmailException(error.Fault.Message);
                        return;
                    case nameof(InvalidCustomerAddressIdException):
                        call.Exception = new InvalidCustomerAddressIdException(error.Fault.Message);
                        return;
                    case nameof(AddressIdAlreadyInUseException):
                        call.Exception = new AddressIdAlreadyInUseException(error.Fault.Message);
                        return;
                    case nameof(CustomerAddressNotFoundException):
                        call.Exception = new CustomerAddressNotFoundException(error.Fault.Message);
                        return;
                    case nameof(ProductNotFoundException):
                        call.Exception = new ProductNotFoundException(error.Fault.Message);
                        return;
                    case nameof(InvalidExpandParameterException):
                        call.Exception = new InvalidExpandParameterException(error.Fault.Message);
                        return;
                    case nameof(MalformedLinkTypeCodeParameterException):
                        call.Exception = new MalformedLinkTypeCodeParameterException(error.Fault.Message);
                        return;
                    case nameof(MalformedLinkDirectionParameterException):
                        call.Exception = new MalformedLinkDirectionParameterException(error.Fault.Message);
                        return;
                    case nameof(MalformedParameterException):
                        call.Exception = new MalformedParameterException(error.Fault.Message);
                        return;
                    case nameof(ProductListNotFoundException):
                        call.Exception = new ProductListNotFoundException(error.Fault.Message);
                        return;
                    case nameof(ProductListSearchTermException):
                        call.Exception = new ProductListSearchTermException(error.Fault.Message);
                        return;
                    case nameof(ProductListItemNotFoundException):
                        call.Exception = new ProductListItemNotFoundException(error.Fault.Message);
                        return;
                    case nameof(StringConstraintViolationException):
                        call.Exception = new StringConstraintViolationException(error.Fault.Message);
                        return;
                    // A fault of this type arriving with status 401 becomes
                    // SalesforceUnauthorizedException instead, because the status check runs
                    // first.
                    case nameof(AuthenticationFailedException):
                        call.Exception = new AuthenticationFailedException(error.Fault.Message);
                        return;
                    case nameof(OrderNotFoundException):
                        call.Exception = new OrderNotFoundException(error.Fault.Message);
                        return;
                    case nameof(CategoryNotFoundException):
                        call.Exception = new CategoryNotFoundException(error.Fault.Message);
                        return;
                    case nameof(MalformedLocaleException):
                        call.Exception = new MalformedLocaleException(error.Fault.Message);
                        return;
                    case nameof(UnsupportedLocaleException):
                        call.Exception = new UnsupportedLocaleException(error.Fault.Message);
                        return;
                    case nameof(UnknownLocaleException):
                        call.Exception = new UnknownLocaleException(error.Fault.Message);
                        return;
                    case nameof(InvalidBasketIdException):
                        call.Exception = new InvalidBasketIdException(error.Fault.Message);
                        return;
                    case nameof(HookStatusException):
                        // Gets the whole Fault object rather than just its message, so the fault's
                        // type and arguments go along with the exception.
                        call.Exception = new HookStatusException(error.Fault);
                        return;
                    // As with authentication failures, an expired-token fault sent with a 401
                    // status never reaches this case.
                    case nameof(ExpiredTokenException):
                        call.Exception = new ExpiredTokenException(error.Fault.Message);
                        return;
                    case nameof(GiftCertificateNotFoundException):
                        // Like HookStatusException, this one is built from the whole Fault.
                        call.Exception = new GiftCertificateNotFoundException(error.Fault);
                        return;
                    // Unknown or null fault types leave call.Exception as it was and fall through
                    // to the base handler below.
                    default:
                        break;
                }
            }

            // Also reached by exceptions that are not FlurlHttpException, letting BaseClient apply
            // its own handling.
            await base.HandleApiErrorAsync(call).ConfigureAwait(false);
        }

        /// <summary>
        /// Salesforce requests get their headers from ToFlurlRequest, so the session token and
        /// channel header are applied here as well as in subclasses that call ToFlurlRequest
        /// directly.
        /// </summary>
        protected override Task<IFlurlRequest> SetAuthAndApiHeader(Url url, EndpointDefinition endpoint)
        {
            return ToFlurlRequest(url, endpoint);
        }

        /// <summary>
        /// The session is read again on every call. When one is stored, the request is rebuilt from
        /// the URL with its Token as the Authorization header, sent as stored with no scheme added.
        /// Without a session, the request carries no Authorization header.
        /// </summary>
        protected async Task<IFlurlRequest> ToFlurlRequest(Url url, EndpointDefinition endpoint)
        {
            IFlurlRequest flurlRequest = new FlurlRequest(url);

            var sessionInfo = await SecureStorage.RetrieveAsync<Session>("Session").ConfigureAwait(false);
            
            if (sessionInfo != null)
            {
                flurlRequest = url.WithHeader("Authorization", sessionInfo.Token)
                                  .WithHeader("x-channel-id", "GALSAZO");
            }

            // Both paths return with the x-channel-id header set.
            return flurlRequest.WithHeader("x-channel-id", "GALSAZO");
        }
    }
}
