/*
 * Binds a group of native Objective-C classes to managed types: two controllers built on
 * AffirmBaseWebViewController, a product record, promo and tracker clients, a promo request and
 * response, a promotional button view, base request and response types, and validation helpers.
 * Each class is registered with the runtime under its native name as a wrapper. Each exported
 * member carries the Objective-C selector that a call or property set is routed to. Clients and
 * the promo response can be built with init, from an NSObjectFlag, or around an existing native
 * handle, while the promo request is built from a public key, promo id, amount and display
 * options.
 */
using System;
using System.ComponentModel;
using Foundation;
using ObjCRuntime;

namespace ValvoDor {
	[Register ("AffirmPrequalModalViewController", true)]
	public partial class AffirmPrequalModalViewController : AffirmBaseWebViewController {
		/// <summary>
		/// Register with true marks this as a wrapper, so the runtime maps the existing native
		/// class of that name instead of defining a new one.
		/// </summary>
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static AffirmPrequalModalViewController ()
		{
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		protected override void Dispose (bool disposing)
		{
			// Passes both the explicit and finalizer paths to the base class, which holds the
			// native reference.
			base.Dispose (disposing);
		}

		/// <summary>
		/// Weak semantics mean the native controller does not retain the object assigned here. The
		/// caller must keep its delegate alive, or the native side ends up holding nil once the
		/// object is released.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual Foundation.NSObject WeakDelegate {
			[Export ("setDelegate:", ArgumentSemantic.Weak)]
			set {
			}
		}
		/// <summary>
		/// Typed counterpart to WeakDelegate that takes an IAffirmPrequalDelegate. It carries no
		/// selector of its own; only WeakDelegate is exported as setDelegate:.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public IAffirmPrequalDelegate Delegate {
			set {
			}
		}

	} /* class AffirmPrequalModalViewController */
	[Register ("AffirmProduct", true)]
	public partial class AffirmProduct : Foundation.NSObject, IAffirmJSONifiable, Foundation.INSCopying {
		/// <summary>
		/// AffirmProduct also implements IAffirmJSONifiable and INSCopying, so native code can
		/// treat it as serialisable and copyable. Only setters are shown for its members.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static AffirmProduct ()
		{
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual Foundation.NSDecimalNumber Price {
			// Copy semantics make the native object keep its own copy of the decimal rather than
			// sharing the caller's reference.
			[Export ("setPrice:", ArgumentSemantic.Copy)]
			set {
			}
		}
		/// <summary>
		/// nint is pointer-sized, which is 64 bits on a 64-bit device, and matches the native
		/// integer width that setQuantity: expects.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual nint Quantity {
			[Export ("setQuantity:")]
			set {
			}
		}
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Category {
			// Each string setter in this class maps to a single setX: selector with default
			// semantics. The managed string is marshalled to an NSString when it crosses to native
			// code.
			[Export ("setCategory:")]
			set {
			}
		}
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Brand {
			[Export ("setBrand:")]
			set {
			}
		}
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string ProductId {
			[Export ("setProductId:")]
			set {
			}
		}
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Name {
			[Export ("setName:")]
			set {
			}
		}
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Coupon {
			[Export ("setCoupon:")]
			set {
			}
		}
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Currency {
			[Export ("setCurrency:")]
			set {
			}
		}
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string Variant {
			[Export ("setVariant:")]
			set {
			}
		}
	} /* class AffirmProduct */
	[Register ("AffirmPromoClient", true)]
	public partial class AffirmPromoClient : AffirmClient {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static AffirmPromoClient ()
		{
		}

		/// <summary>
		/// Native init reaches this constructor. It chains through NSObjectFlag.Empty so the base
		/// class does not run its own native allocation and init.
		/// </summary>
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public AffirmPromoClient ()
			: base (NSObjectFlag.Empty)
		{
		}

		/// <summary>
		/// For subclasses that do their own native initialisation after the base has skipped it.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected AffirmPromoClient (NSObjectFlag t) : base (t)
		{
		}

		/// <summary>
		/// Wraps a native instance that already exists, identified by handle, as when the runtime
		/// hands one to managed code.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal AffirmPromoClient (ObjCRuntime.NativeHandle handle) : base (handle)
		{
		}

	} /* class AffirmPromoClient */
	[Register ("AffirmPromoModalViewController", true)]
	public partial class AffirmPromoModalViewController : AffirmBaseWebViewController {
		[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static AffirmPromoModalViewController ()
		{
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		protected override void Dispose (bool disposing)
		{
			base.Dispose (disposing);
		}

		/// <summary>
		/// Same weak contract as on the prequal controller: the native side does not retain the
		/// assigned object.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual Foundation.NSObject WeakDelegate {
			[Export ("setDelegate:", ArgumentSemantic.Weak)]
			set {
			}
		}
		/// <summary>
		/// Typed as IAffirmPrequalDelegate, the same interface the prequal controller uses. Like
		/// that one, it has no selector of its own.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public IAffirmPrequalDelegate Delegate {
			set {
			}
		}

	} /* class AffirmPromoModalViewController */
	[Register ("AffirmPromoRequest", true)]
	public partial class AffirmPromoRequest : AffirmRequest {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static AffirmPromoRequest ()
		{
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected AffirmPromoRequest (NSObjectFlag t) : base (t)
		{
		}

		/// <summary>
		/// Wraps an existing native request by handle instead of building a new one.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal AffirmPromoRequest (ObjCRuntime.NativeHandle handle) : base (handle)
		{
		}

		/// <summary>
		/// This seven-argument form maps to the selector ending in logoColor:. The overload below
		/// differs only by a trailing AffirmItem array.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("initWithPublicKey:promoId:amount:showCTA:pageType:logoType:logoColor:")]
		public AffirmPromoRequest (string publicKey, string promoId, Foundation.NSDecimalNumber amount, bool showCTA, string pageType, string logoType, string logoColor)
		{
		}

		/// <summary>
		/// Overload resolution picks this form when an eighth argument of type AffirmItem array is
		/// passed. The call then goes to the selector ending in items:.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("initWithPublicKey:promoId:amount:showCTA:pageType:logoType:logoColor:items:")]
		public AffirmPromoRequest (string publicKey, string promoId, Foundation.NSDecimalNumber amount, bool showCTA, string pageType, string logoType, string logoColor, AffirmItem[] items)
		{
		}
	} /* class AffirmPromoRequest */
	[Register ("AffirmPromoResponse", true)]
	public partial class AffirmPromoResponse : AffirmResponse {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static AffirmPromoResponse ()
		{
		}

		/// <summary>
		/// Builds a promo response through NSObjectFlag.Empty, so the base skips its own native
		/// init.
		/// </summary>
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public AffirmPromoResponse ()
			: base (NSObjectFlag.Empty)
		{
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected AffirmPromoResponse (NSObjectFlag t) : base (t)
		{
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal AffirmPromoResponse (ObjCRuntime.NativeHandle handle) : base (handle)
		{
		}

	} /* class AffirmPromoResponse */
	[Register ("AffirmPromotionalButton", true)]
	public partial class AffirmPromotionalButton : UIKit.UIView {
		/// <summary>
		/// AffirmPromotionalButton is a UIView subclass, so it is placed in a view hierarchy like
		/// any other view.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static AffirmPromotionalButton ()
		{
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		protected override void Dispose (bool disposing)
		{
			base.Dispose (disposing);
		}

		/// <summary>
		/// The ConfigureByHtmlStylingWithAmount overloads differ by argument list, and each maps to
		/// its own selector. A call with only an amount goes to configureByHtmlStylingWithAmount:,
		/// while adding a logo type and color goes to the three-part selector ending in
		/// affirmColor:.
		/// </summary>
		[Export ("configureByHtmlStylingWithAmount:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void ConfigureByHtmlStylingWithAmount (Foundation.NSDecimalNumber amount)
		{
		}

		[Export ("configureByHtmlStylingWithAmount:affirmLogoType:affirmColor:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void ConfigureByHtmlStylingWithAmount (Foundation.NSDecimalNumber amount, AffirmLogoType affirmLogoType, AffirmColorType affirmColor)
		{
		}

		/// <summary>
		/// Adds one remote CSS URL. The next overload inserts a font URL before the CSS URL, so the
		/// URL positions shift between the two.
		/// </summary>
		[Export ("configureByHtmlStylingWithAmount:affirmLogoType:affirmColor:remoteCssURL:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void ConfigureByHtmlStylingWithAmount (Foundation.NSDecimalNumber amount, AffirmLogoType affirmLogoType, AffirmColorType affirmColor, Foundation.NSUrl remoteCssURL)
		{
		}

		[Export ("configureByHtmlStylingWithAmount:affirmLogoType:affirmColor:remoteFontURL:remoteCssURL:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void ConfigureByHtmlStylingWithAmount (Foundation.NSDecimalNumber amount, AffirmLogoType affirmLogoType, AffirmColorType affirmColor, Foundation.NSUrl remoteFontURL, Foundation.NSUrl remoteCssURL)
		{
		}

		/// <summary>
		/// The only HTML-styling overload that takes items. They come second, right after the
		/// amount and ahead of the logo type.
		/// </summary>
		[Export ("configureByHtmlStylingWithAmount:items:affirmLogoType:affirmColor:remoteFontURL:remoteCssURL:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void ConfigureByHtmlStylingWithAmount (Foundation.NSDecimalNumber amount, AffirmItem[] items, AffirmLogoType affirmLogoType, AffirmColorType affirmColor, Foundation.NSUrl remoteFontURL, Foundation.NSUrl remoteCssURL)
		{
		}

		/// <summary>
		/// Unlike the HTML-styling variants, the ConfigureWithAmount overloads take font settings.
		/// This one caps the text with a maximum size given as NFloat.
		/// </summary>
		[Export ("configureWithAmount:affirmLogoType:affirmColor:maxFontSize:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void ConfigureWithAmount (Foundation.NSDecimalNumber amount, AffirmLogoType affirmLogoType, AffirmColorType affirmColor, System.Runtime.InteropServices.NFloat maxFontSize)
		{
		}

		/// <summary>
		/// Takes an explicit UIFont and text color instead of a size limit.
		/// </summary>
		[Export ("configureWithAmount:affirmLogoType:affirmColor:font:textColor:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void ConfigureWithAmount (Foundation.NSDecimalNumber amount, AffirmLogoType affirmLogoType, AffirmColorType affirmColor, UIKit.UIFont font, UIKit.UIColor textColor)
		{
		}

		/// <summary>
		/// Same as the font and color form, with an AffirmItem array inserted second.
		/// </summary>
		[Export ("configureWithAmount:items:affirmLogoType:affirmColor:font:textColor:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void ConfigureWithAmount (Foundation.NSDecimalNumber amount, AffirmItem[] items, AffirmLogoType affirmLogoType, AffirmColorType affirmColor, UIKit.UIFont font, UIKit.UIColor textColor)
		{
		}

		/// <summary>
		/// Takes the markup directly as htmlString, together with the amount and the remote font
		/// and CSS URLs, in that order.
		/// </summary>
		[Export ("configureWithHtmlString:amount:remoteFontURL:remoteCssURL:")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual void ConfigureWithHtmlString (string htmlString, Foundation.NSDecimalNumber amount, Foundation.NSUrl remoteFontURL, Foundation.NSUrl remoteCssURL)
		{
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual AffirmPageType PageType {
			// Assign semantics fit the value-type AffirmPageType enum, which is stored as is with
			// no retain.
			[Export ("setPageType:", ArgumentSemantic.Assign)]
			set {
			}
		}
		/// <summary>
		/// Typed as IAffirmPrequalDelegate rather than as a controller type, and set weakly, so the
		/// caller has to keep the assigned object alive.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual IAffirmPrequalDelegate PresentingViewController {
			[Export ("setPresentingViewController:", ArgumentSemantic.Weak)]
			set {
			}
		}
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual string PromoID {
			[Export ("setPromoID:")]
			set {
			}
		}
		/// <summary>
		/// The same show-CTA flag that the AffirmPromoRequest constructors take as an argument.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public virtual bool ShowCTA {
			[Export ("setShowCTA:")]
			set {
			}
		}
	} /* class AffirmPromotionalButton */
	[Register ("AffirmReasonCode", true)]
	public partial class AffirmReasonCode : Foundation.NSObject {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static AffirmReasonCode ()
		{
		}

	} /* class AffirmReasonCode */
	[Register ("AffirmRequest", true)]
	public partial class AffirmRequest : Foundation.NSObject {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static AffirmRequest ()
		{
		}

	} /* class AffirmRequest */
	[Register ("AffirmResponse", true)]
	public partial class AffirmResponse : Foundation.NSObject {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static AffirmResponse ()
		{
		}

	} /* class AffirmResponse */
	[Register ("AffirmShippingDetail", true)]
	public partial class AffirmShippingDetail : Foundation.NSObject, IAffirmJSONifiable, Foundation.INSCopying {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static AffirmShippingDetail ()
		{
		}

	} /* class AffirmShippingDetail */
	[Register ("AffirmTrackerClient", true)]
	public partial class AffirmTrackerClient : AffirmClient {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static AffirmTrackerClient ()
		{
		}

		/// <summary>
		/// Native init reaches this constructor, which chains through NSObjectFlag.Empty like
		/// AffirmPromoClient does.
		/// </summary>
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[Export ("init")]
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public AffirmTrackerClient ()
			: base (NSObjectFlag.Empty)
		{
		}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected AffirmTrackerClient (NSObjectFlag t) : base (t)
		{
		}

		/// <summary>
		/// Wraps an existing native tracker client identified by handle.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		protected internal AffirmTrackerClient (ObjCRuntime.NativeHandle handle) : base (handle)
		{
		}

	} /* class AffirmTrackerClient */
	[Register ("AffirmValidationUtils", true)]
	public partial class AffirmValidationUtils : Foundation.NSObject {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static AffirmValidationUtils ()
		{
		}

		/// <summary>
		/// Exported as a static method, so it is called on the type without an instance. It takes
		/// the decimal to check together with a name string.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("checkNotNegative:name:")]
		public static void CheckNotNegative (Foundation.NSDecimalNumber value, string name)
		{
		}

		/// <summary>
		/// Same pattern as CheckNotNegative, but it takes any NSObject together with its name.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		[Export ("checkNotNil:name:")]
		public static void CheckNotNil (Foundation.NSObject value, string name)
		{
		}
	} /* class AffirmValidationUtils */
}
