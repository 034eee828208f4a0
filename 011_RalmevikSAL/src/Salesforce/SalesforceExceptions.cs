using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Exceptions;

namespace Ralmevik.SAL.Salesforce
{
    /// <summary>
    /// Error types raised for failed store calls. Each one derives from SALException, so callers
    /// can catch the base type to handle them all.
    /// </summary>
    public class CategoryNotFoundException : SALException
    {
        public CategoryNotFoundException(string message) : base(message) { }
    }
    public class AuthorizationHeaderMissingException : SALException
    {
        public AuthorizationHeaderMissingException(string message) : base(message) { }
    }

    /// <summary>
    /// We were unable to create a gift certificate
    /// </summary>
    public class GiftCertificateCreationException : SALException
    {
        public GiftCertificateCreationException(string message) : base(message) { }
    }

    /// <summary>
    /// We were unable to add an item to a basket
    /// </summary>
    public class InvalidBasketIdException : SALException
    {
        public InvalidBasketIdException(string message) : base(message) { }
    }

    /// <summary>
    /// We supplied an invalid parameter on the call to Salesforce
    /// </summary>
    public class ValidationException : SALException
    {
        public ValidationException(string message) : base(message) { }
    }

    /// <summary>
    /// When submitting an order, the order ID has already been used by the target server.
    /// </summary>
    public class DuplicateOrderNumberException : SALException
    {
        public DuplicateOrderNumberException(string message) : base(message) { }
    }

    /// <summary>
    /// The order that is targeted is not available
    /// </summary>
    public class OrderNotFoundException : SALException
    {
        public OrderNotFoundException(string message) : base(message) { }
    }

    /// <summary>
    /// Indicates that something we have attempted to access something in salesforce that either does not exist or
    /// that we do not have access to.
    /// </summary>
    public class NotFoundException : SALException
    {
        public NotFoundException(string message) : base(message) { }
    }

    /// <summary>
    /// Attempt to find a note that is not available
    /// </summary>
    public class NoteNotFoundException : SALException
    {
        public NoteNotFoundException(string message) : base(message) { }
    }

    /// <summary>
    /// Attempt to lookup an order number that doesn't exist or is not available to the this customer
    /// or guest check
    /// </summary>
    public class InvalidOrderNumberException : SALException
    {
        public InvalidOrderNumberException(string message) : base(message) { }
    }
    
    /// <summary>
    /// This is what we get back when the hook return that something is wrong.
    /// </summary>
    public class HookStatusException : SALException
    {
        /// <summary>
        /// Holds the full fault returned by the hook, so callers can inspect more than the message.
        /// </summary>
        public readonly Fault Fault;
        
        /// <summary>
        /// The fault must not be null, since its Message is read to build the base exception.
        /// </summary>
        public HookStatusException(Fault fault) : base(fault.Message)
        {
            this.Fault = fault;
        }
    }

    /// <summary>
    /// Attempt to find an product that does not exist or we do not have access to
    /// </summary>
    public class ProductNotFoundException : SALException
    {
        public ProductNotFoundException(string message) : base(message) { }
    }

    /// <summary>
    /// Attempt to find an product that does not exist or we do not have access to
    /// </summary>
    public class ProductListNotFoundException : SALException
    {
        public ProductListNotFoundException(string message) : base(message) { }
    }

    /// <summary>
    /// More than one search param (i.e., email, firstname and lastname) was provided for doing a product list search
    /// </summary>
    public class ProductListSearchTermException : SALException
    {
        public ProductListSearchTermException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws the exception upon trying to retrieve a product list item that does not exist or we do not have access to
    /// </summary>
    public class ProductListItemNotFoundException : SALException
    {
        public ProductListItemNotFoundException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when a start date is not provided when creating or updating a promotion
    /// </summary>
    public class MissingStartDateException : SALException
    {
        public MissingStartDateException(string message) : base(message) { }
    }
    
    /// <summary>
    /// Throws exception when an end date is not provided when creating or updating a promotion
    /// </summary>
    public class MissingEndDateException : SALException
    {
        public MissingEndDateException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when the end date is before the start date when creating or updating a promotion
    /// </summary>
    public class EndDateBeforeStartException : SALException
    {
        public EndDateBeforeStartException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when getting one or more promotions that don't exist
    /// </summary>
    public class PromotionNotFoundException : SALException
    {
        public PromotionNotFoundException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when getting a shipment that doesn't exist
    /// </summary>
    public class ShipmentNotFoundExcpetion : SALException
    {
        public ShipmentNotFoundExcpetion(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when the coupon code has not been provided
    /// </summary>
    public class MissingCouponCodeException : SALException
    {
        public MissingCouponCodeException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when a coupon code is invalid for whatever the current business rules are
    /// </summary>
    public class InvalidCouponCodeException : SALException
    {
        /// <summary>
        /// The coupon code that was rejected, kept so callers can report which code failed.
        /// </summary>
        public readonly string Code;

        public InvalidCouponCodeException(string message, string code) : base(message) 
        {
            this.Code = code;
        }
    }

    /// <summary>
    /// Throws exception when a coupon item does not exist
    /// </summary>
    public class CouponItemNotFoundException : SALException
    {
        public CouponItemNotFoundException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when we have exceeded our allotted number of baskets
    /// </summary>
    public class CustomerBasketsQuotaExceededException : SALException
    {
        /// <summary>
        /// The basket id involved when the quota was hit, available to the caller for handling.
        /// </summary>
        public readonly string BasketId;

        public CustomerBasketsQuotaExceededException(string message, string basketId) : base(message) 
        {
            this.BasketId = basketId;
        }
    }

    /// <summary>
    /// Throws exception when a customer cannot be found
    /// </summary>
    public class CustomerNotFoundException : SALException
    {
        public CustomerNotFoundException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when we have an invalid amount passed to Salesforce on a gift certificate item
    /// </summary>
    public class InvalidGiftCertificateItemAmountException : SALException
    {
        public InvalidGiftCertificateItemAmountException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when we cannot find a gift certificate item
    /// </summary>
    public class GiftCertificateItemNotFoundException : SALException
    {
        public GiftCertificateItemNotFoundException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when we pass a product Id to an invalid Salesforce endpoint
    /// </summary>
    public class InvalidProductIdException: SALException
    {
        public InvalidProductIdException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when the product item quantity passed to Salesforce was invalid
    /// </summary>
    public class InvalidProductItemQuantityException: SALException
    {
        public InvalidProductItemQuantityException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when the product type is not valid in the call we made to Salesforce
    /// </summary>
    public class InvalidProductTypeException: SALException
    {
        public InvalidProductTypeException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when the amount of baskets for the app has reached its quota
    /// </summary>
    public class BasketQuotaExceededException : SALException
    {
        public BasketQuotaExceededException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when one of the calls we make to Salesforce cannot find the bonus line item for a basket
    /// </summary>
    public class BonusDiscountLineItemNotFoundException : SALException
    {
        public BonusDiscountLineItemNotFoundException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when there is an invalid bonus product quantity passed to Salesforce in an API call
    /// </summary>
    public class BonusProductQuantityException : SALException
    {
        public BonusProductQuantityException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when there is an invalid bonus product
    /// </summary>
    public class InvalidBonusProductException : SALException
    {
        public InvalidBonusProductException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when there is an invalid product item Id passed to Salesforce in one of our API calls
    /// </summary>
    public class InvalidProductItemIdException : SALException
    {
        public InvalidProductItemIdException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when there is an invalid shipment Id passed to Salesforce in one of our API calls
    /// </summary>
    public class InvalidShipmentIdException : SALException
    {
        public InvalidShipmentIdException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when we could not find an product item in our API call
    /// </summary>
    public class ProductItemNotFoundException : SALException
    {
        public ProductItemNotFoundException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when there is already a fixed price adjustment for a product line item
    /// </summary>
    public class FixedPriceAdjustmentAlreadyExistsException : SALException
    {
        public FixedPriceAdjustmentAlreadyExistsException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when the applicable price adjustment does not apply to a product item
    /// </summary>
    public class InvalidPriceAdjustmentLevelException : SALException
    {
        public InvalidPriceAdjustmentLevelException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when attempting to retrieve or delete a promotion that does not exist
    /// </summary>
    public class InvalidPromotionIdException : SALException
    {
        public InvalidPromotionIdException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when there is an invalid system promotion Id
    /// </summary>
    public class SystemPromotionIdException : SALException
    {
        public SystemPromotionIdException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when the amount of price adjustments on a product line item has exceeded its quota
    /// </summary>
    public class TooManyPromotionsException : SALException
    {
        public TooManyPromotionsException(string message) : base(message) { }
    }

    /// <summary>
    /// Throws exception when the price adjustment for an shipment has exceeded its quota
    /// </summary>
    public class PriceAdjustmentLimitExceededException : SALException
    {
        public PriceAdjustmentLimitExceededException(string message) : base(message) { }
    }
}
