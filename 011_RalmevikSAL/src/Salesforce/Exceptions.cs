/*
 * Defines typed exceptions for the Salesforce layer so that callers can catch one failure case at
 * a time instead of inspecting messages. Every type except SalesforceUnauthorizedException derives
 * from SALException. Every type except GiftCertificateNotFoundException takes only a message
 * string and passes it to its base. A catch for a specific type must come before any catch of a
 * base it derives from, or C# rejects the later, unreachable clause.
 */
using Ralmevik.DTO.Salesforce;
using Newtonsoft.Json;

namespace Ralmevik.SAL.Salesforce
{
    /// <summary>
    /// The price-adjustment types that follow add no data beyond the message; handlers can tell
    /// these cases apart by type alone.
    /// </summary>
    public class InvalidPriceAdjustmentItemIdException : SALException
    {
    	public InvalidPriceAdjustmentItemIdException(string message) : base(message)
        {
        }
    }

    public class PriceAdjustmentUpdateNotManualException : SALException
    {
    	public PriceAdjustmentUpdateNotManualException(string message) : base(message)
        {
        }
    }

    public class PriceAdjustmentUpdateAttributeMissingException : SALException
    {
    	public PriceAdjustmentUpdateAttributeMissingException(string message) : base(message)
        {
        }
    }

    public class PriceAdjustmentUpdateTypeMismatchException : SALException
    {
    	public PriceAdjustmentUpdateTypeMismatchException(string message) : base(message)
        {
        }
    }

    public class PriceAdjustmentIdNotFoundException : SALException
    {
    	public PriceAdjustmentIdNotFoundException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The shipment and shipping-method types add no fields either; any detail lives only in the
    /// message text passed to SALException.
    /// </summary>
    public class MissingShipmentIdException : SALException
    {
        public MissingShipmentIdException(string message) : base(message)
        {
        }
    }

    public class DuplicateShipmentIdException : SALException
    {
        public DuplicateShipmentIdException(string message) : base(message)
        {
        }
    }

    public class DuplicateShipmentNoException : SALException
    {
        public DuplicateShipmentNoException(string message) : base(message)
        {
        }
    }

    public class InvalidShippingMethodIdException : SALException
    {
        public InvalidShippingMethodIdException(string message) : base(message)
        {
        }
    }

    public class MissingShippingMethodIdException : SALException
    {
        public MissingShippingMethodIdException(string message) : base(message)
        {
        }
    }

    public class DefaultShipmentDeletionForbiddenException : SALException
    {
        public DefaultShipmentDeletionForbiddenException(string message) : base(message)
        {
        }
    }

    public class CustomerAddressIdNotApplicableException : SALException
    {
        public CustomerAddressIdNotApplicableException(string message) : base(message)
        {
        }
    }

    public class AddressNotFoundException : SALException
    {
        public AddressNotFoundException(string message) : base(message)
        {
        }
    }

    public class BodyDecodingException : SALException
    {
        public BodyDecodingException(string message) : base(message)
        {
        }
    }

    public class TypeDecodingException : SALException
    {
        public TypeDecodingException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// This is the only type here that does not derive directly from SALException. A catch of
    /// UnauthorizedException also catches it, so general unauthorized handling covers this case
    /// too.
    /// </summary>
    public class SalesforceUnauthorizedException : UnauthorizedException
    {
        public SalesforceUnauthorizedException(string message) : base(message)
        {
        }
    }

    public class UnsupportedCurrencyException : SALException
    {
        public UnsupportedCurrencyException(string message) : base(message)
        {
        }
    }

    public class ShippingItemNotFoundException : SALException
    {
        public ShippingItemNotFoundException(string message) : base(message)
        {
        }
    }

    public class DuplicateShippingItemIdException : SALException
    {
        public DuplicateShippingItemIdException(string message) : base(message)
        {
        }
    }

    public class InvalidShippingItemIdException : SALException
    {
        public InvalidShippingItemIdException(string message) : base(message)
        {
        }
    }

    public class SourceCodeInactiveException : SALException
    {
        public SourceCodeInactiveException(string message) : base(message)
        {
        }
    }

    public class SourceCodeNotFoundException : SALException
    {
        public SourceCodeNotFoundException(string message) : base(message)
        {
        }
    }

    public class AccessWithoutUserForbiddenException : SALException
    {
        public AccessWithoutUserForbiddenException(string message) : base(message)
        {
        }
    }

    public class PropertyConstraintViolationException : SALException
    {
        public PropertyConstraintViolationException(string message) : base(message)
        {
        }
    }

    public class ShipmentNotFoundException : SALException
    {
        public ShipmentNotFoundException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The account-field types that follow, for missing or invalid email, login, password and last
    /// name, take only a message. The offending field is therefore known from the type, not from
    /// data on the exception.
    /// </summary>
    public class MissingEmailException : SALException
    {
        public MissingEmailException(string message) : base(message)
        {
        }
    }

    public class MissingLastNameException : SALException
    {
        public MissingLastNameException(string message) : base(message)
        {
        }
    }

    public class MissingLoginException : SALException
    {
        public MissingLoginException(string message) : base(message)
        {
        }
    }

    public class LoginAlreadyInUseException : SALException
    {
        public LoginAlreadyInUseException(string message) : base(message)
        {
        }
    }

    public class InvalidLoginException : SALException
    {
        public InvalidLoginException(string message) : base(message)
        {
        }
    }

    public class InvalidPasswordException : SALException
    {
        public InvalidPasswordException(string message) : base(message)
        {
        }
    }

    public class MissingPasswordException : SALException
    {
        public MissingPasswordException(string message) : base(message)
        {
        }
    }

    public class InvalidEmailException : SALException
    {
        public InvalidEmailException(string message) : base(message)
        {
        }
    }

    public class InvalidCustomerAddressIdException : SALException
    {
        public InvalidCustomerAddressIdException(string message) : base(message)
        {
        }
    }

    public class AddressIdAlreadyInUseException : SALException
    {
        public AddressIdAlreadyInUseException(string message) : base(message)
        {
        }
    }

    public class CustomerAddressNotFoundException : SALException
    {
        public CustomerAddressNotFoundException(string message) : base(message)
        {
        }
    }

    public class ExpiredTokenException : SALException
    {
        public ExpiredTokenException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Unlike the other types, this one takes a Fault and keeps it in a public read-only field, so
    /// handlers can read the full fault and not only its message.
    /// </summary>
    public class GiftCertificateNotFoundException : SALException
    {
        public readonly Fault Fault;

        /// <summary>
        /// fault.Message is read while the base constructor is called, so a null fault throws
        /// NullReferenceException there instead of producing this exception.
        /// </summary>
        public GiftCertificateNotFoundException(Fault fault) : base(fault.Message)
        {
            Fault = fault;
        }
    }

    public class GiftCardPinCombinationNotFoundException : SALException
    {
        public GiftCardPinCombinationNotFoundException(string message) : base(message)
        {
        }
    }

    public class StringConstraintViolationException : SALException
    {
        public StringConstraintViolationException(string message) : base(message)
        {
        }
    }

    public class InvalidExpandParameterException : SALException
    {
        public InvalidExpandParameterException(string message) : base(message)
        {
        }
    }

    public class InvalidCustomerException : SALException
    {
        public InvalidCustomerException(string message) : base(message)
        {
        }
    }

    public class MalformedLinkTypeCodeParameterException : SALException
    {
        public MalformedLinkTypeCodeParameterException(string message) : base(message)
        {
        }
    }

    public class BasketNotFoundException : SALException
    {
        public BasketNotFoundException(string message) : base(message)
        {
        }
    }

    public class MalformedLinkDirectionParameterException : SALException
    {
        public MalformedLinkDirectionParameterException(string message) : base(message)
        {
        }
    }

    public class InvalidProductItemException : SALException
    {
        public InvalidProductItemException(string message) : base(message)
        {
        }
    }

    public class MalformedParameterException : SALException
    {
        public MalformedParameterException(string message) : base(message)
        {
        }
    }

    public class ProductItemNotAvailableException : SALException
    {
        public ProductItemNotAvailableException(string message) : base(message)
        {
        }
    }

    public class MalformedLocaleException : SALException
    {
        public MalformedLocaleException(string message) : base(message)
        {
        }
    }

    public class InvalidProductOptionItemException : SALException
    {
        public InvalidProductOptionItemException(string message) : base(message)
        {
        }
    }

    public class UnsupportedLocaleException : SALException
    {
        public UnsupportedLocaleException(string message) : base(message)
        {
        }
    }

    public class InvalidProductOptionValueItemException : SALException
    {
        public InvalidProductOptionValueItemException(string message) : base(message)
        {
        }
    }

    public class InvalidPaymentMethodIdException : SALException
    {
        public InvalidPaymentMethodIdException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The payment-instrument types carry only a message, like the rest.
    /// </summary>
    public class PaymentInstrumentNotFoundException : SALException
    {
        public PaymentInstrumentNotFoundException(string message) : base(message)
        {
        }
    }

    public class PaymentInstrumentPermanentlyMaskedException : SALException
    {
        public PaymentInstrumentPermanentlyMaskedException(string message) : base(message)
        {
        }
    }

    public class AuthenticationFailedException : SALException
    {
        public AuthenticationFailedException(string message) : base(message)
        {
        }
    }

    public class UnknownLocaleException : SALException
    {
        public UnknownLocaleException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The store-lookup types from here to the end of the file are message-only as well.
    /// </summary>
    public class StoreNotFoundException : SALException
    {
        public StoreNotFoundException(string message) : base(message)
        {
        }
    }

    public class MissingCountryCodeException : SALException
    {
        public MissingCountryCodeException(string message) : base(message)
        {
        }
    }

    public class MissingPostalCodeException : SALException
    {
        public MissingPostalCodeException(string message) : base(message)
        {
        }
    }

    public class MissingCoordinatesException : SALException
    {
        public MissingCoordinatesException(string message) : base(message)
        {
        }
    }

    public class MalformedDistanceUnitException : SALException
    {
        public MalformedDistanceUnitException(string message) : base(message)
        {
        }
    }
}
