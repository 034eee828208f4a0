using Foundation;
using ObjCRuntime;

namespace ValvoDor
{
	// @interface AffirmOrder : NSObject <AffirmJSONifiable, NSCopying>
	[BaseType (typeof(NSObject))]
	interface AffirmOrder : AffirmJSONifiable, INSCopying
	{
		// @property (nonatomic, copy) NSString * _Nonnull checkoutId;
		[Export ("checkoutId")]
		string CheckoutId { set; }

		// @property (nonatomic, copy) NSString * _Nullable coupon;
		[NullAllowed, Export ("coupon")]
		string Coupon { set; }

		// @property (nonatomic, copy) NSString * _Nullable currency;
		[NullAllowed, Export ("currency")]
		string Currency { set; }

		// @property (nonatomic, copy) NSDecimalNumber * _Nonnull discount;
		[Export ("discount", ArgumentSemantic.Copy)]
		NSDecimalNumber Discount { set; }

		// @property (nonatomic, copy) NSString * _Nonnull orderId;
		[Export ("orderId")]
		string OrderId { set; }

		// @property (nonatomic, copy) NSString * _Nullable paymentMethod;
		[NullAllowed, Export ("paymentMethod")]
		string PaymentMethod { set; }

		// @property (nonatomic, copy) NSDecimalNumber * _Nonnull revenue;
		[Export ("revenue", ArgumentSemantic.Copy)]
		NSDecimalNumber Revenue { set; }

		// @property (nonatomic, copy) NSDecimalNumber * _Nonnull shipping;
		[Export ("shipping", ArgumentSemantic.Copy)]
		NSDecimalNumber Shipping { set; }

		// @property (nonatomic, copy) NSString * _Nullable shippingMethod;
		[NullAllowed, Export ("shippingMethod")]
		string ShippingMethod { set; }

		// @property (nonatomic, copy) NSString * _Nullable storeName;
		[NullAllowed, Export ("storeName")]
		string StoreName { set; }

		// @property (nonatomic, copy) NSDecimalNumber * _Nonnull tax;
		[Export ("tax", ArgumentSemantic.Copy)]
		NSDecimalNumber Tax { set; }

		// @property (nonatomic, copy) NSDecimalNumber * _Nonnull total;
		[Export ("total", ArgumentSemantic.Copy)]
		NSDecimalNumber Total { set; }
	}
}
