/*
 * Exposes a native Objective-C library to .NET. Static classes resolve exported string constants
 * from the running process. Enums mirror native integer enumerations. NSObject and
 * UIViewController subclasses turn property setters and methods into Objective-C messages named by
 * selector strings, most of them branching on IsDirectBinding to pick the receiver. Callbacks run
 * the other way through Trampolines: native code calls an Invoke method with a block pointer, and
 * the managed delegate stored in that block is recovered and given managed wrappers for each
 * native handle. All Constants getters share the one process handle held in Libraries.__Internal.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Foundation;
using ObjCRuntime;
using UIKit;
using WebKit;

namespace ObjCRuntime {
	/// <summary>
	/// Holds the library handle that each symbol lookup in Constants goes through.
	/// </summary>
	[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
	internal static class Libraries {
		/// <summary>
		/// The explicit static constructor removes beforefieldinit, so the runtime may not run the
		/// initializer below early; dlopen runs only when Handle is first read.
		/// </summary>
		public static class __Internal {
			/// <summary>
			/// dlopen with a null path returns a handle for the main program, so lookups through it
			/// search the executable and what is linked into it rather than a separately loaded
			/// library.
			/// </summary>
			public static readonly nint Handle = Dlfcn.dlopen (null, 0);

			[MethodImpl (MethodImplOptions.NoInlining)]
			static __Internal () {}
		}
	}

	[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
	internal static partial class Trampolines
	{
		/// <summary>
		/// Entry point native code calls when a block that wraps an AffirmRequestHandler is
		/// invoked.
		/// </summary>
		internal static class SDAffirmRequestHandler {
			[MethodImpl (MethodImplOptions.NoInlining)]
			[UnmanagedCallersOnly]
			[Foundation.Preserve (Conditional = true)]
			internal static unsafe void Invoke (nint block, NativeHandle response, NativeHandle error)
			{
				// The raw block pointer is read as a BlockLiteral, whose Target field holds the
				// managed delegate attached to the block when it was created.
				var descriptor = (BlockLiteral *) block;
				var del = (global::ValvoDor.AffirmRequestHandler) (descriptor->Target);
				// UnmanagedCallersOnly methods are called straight from native code, so no managed
				// exception may leave them; anything thrown in here, including the null-delegate
				// case, is printed to standard error and the native caller sees an ordinary
				// return.
				try {
					if (del is null)
						throw new ArgumentNullException (nameof (del));
					// Each raw handle is turned into its managed wrapper before the call, and both
					// arguments are typed nullable, so the handler receives whichever of response
					// and error native code supplied.
					del ((global::Foundation.NSAttributedString? ) ObjCRuntime.Runtime.GetNSObject (response), (global::Foundation.NSError? ) ObjCRuntime.Runtime.GetNSObject (error));
				} catch (Exception __exception) {
					Console.Error.WriteLine (__exception);
				}
			}
		}

		/// <summary>
		/// Same trampoline pattern for a block carrying an Action of attributed string, view
		/// controller and error, in that argument order.
		/// </summary>
		internal static class SDActionArity3V0 {
			[MethodImpl (MethodImplOptions.NoInlining)]
			[UnmanagedCallersOnly]
			[Foundation.Preserve (Conditional = true)]
			internal static unsafe void Invoke (nint block, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3)
			{
				var descriptor = (BlockLiteral *) block;
				var del = (global::System.Action<global::Foundation.NSAttributedString? , global::UIKit.UIViewController, global::Foundation.NSError? >) (descriptor->Target);
				try {
					if (del is null)
						throw new ArgumentNullException (nameof (del));
					// The null-forgiving operator on the view controller argument only silences
					// nullability analysis; it adds no runtime check, so whatever GetNSObject
					// returns is passed on to the delegate.
					del ((global::Foundation.NSAttributedString? ) ObjCRuntime.Runtime.GetNSObject (arg1), (global::UIKit.UIViewController) ObjCRuntime.Runtime.GetNSObject (arg2)!, (global::Foundation.NSError? ) ObjCRuntime.Runtime.GetNSObject (arg3));
				} catch (Exception __exception) {
					Console.Error.WriteLine (__exception);
				}
			}
		}

		/// <summary>
		/// Four-handle variant: the extra NSString sits second, between the attributed string and
		/// the view controller, and the handles are mapped in that same order.
		/// </summary>
		internal static class SDActionArity4V0 {
			[MethodImpl (MethodImplOptions.NoInlining)]
			[UnmanagedCallersOnly]
			[Foundation.Preserve (Conditional = true)]
			internal static unsafe void Invoke (nint block, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4)
			{
				var descriptor = (BlockLiteral *) block;
				var del = (global::System.Action<global::Foundation.NSAttributedString? , global::Foundation.NSString, global::UIKit.UIViewController, global::Foundation.NSError? >) (descriptor->Target);
				try {
					if (del is null)
						throw new ArgumentNullException (nameof (del));
					// As above, the two null-forgiving operators add no checks; only the first and
					// last arguments are declared nullable.
					del ((global::Foundation.NSAttributedString? ) ObjCRuntime.Runtime.GetNSObject (arg1), (global::Foundation.NSString) ObjCRuntime.Runtime.GetNSObject (arg2)!, (global::UIKit.UIViewController) ObjCRuntime.Runtime.GetNSObject (arg3)!, (global::Foundation.NSError? ) ObjCRuntime.Runtime.GetNSObject (arg4));
				} catch (Exception __exception) {
					Console.Error.WriteLine (__exception);
				}
			}
		}

		/// <summary>
		/// Native function-pointer signature matching SDActionArity3V0.Invoke: the block comes
		/// first, then the three handles, using the C calling convention; UserDelegateType names
		/// the managed Action the block carries.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (global::System.Action<global::Foundation.NSAttributedString? , global::UIKit.UIViewController, global::Foundation.NSError? >))]
		internal delegate void DActionArity3V0 (IntPtr block, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3);

		/// <summary>
		/// Signature matching SDActionArity4V0.Invoke, with the block followed by four handles in
		/// the same order as that method's parameters.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (global::System.Action<global::Foundation.NSAttributedString? , global::Foundation.NSString, global::UIKit.UIViewController, global::Foundation.NSError? >))]
		internal delegate void DActionArity4V0 (IntPtr block, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4);

		/// <summary>
		/// Signature matching SDAffirmRequestHandler.Invoke; it has no UserDelegateType attribute,
		/// and the managed type its blocks carry is AffirmRequestHandler.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		internal delegate void DAffirmRequestHandler (IntPtr block, NativeHandle response, NativeHandle error);
	}
}

namespace ValvoDor {
	/// <summary>
	/// Like NSBundleUtils, NSDecimalNumberUtils, NSDictionaryUtils and NSStringUtils below, this
	/// static class holds only a native class-handle field and a static constructor with no body.
	/// </summary>
	public static class AffirmPromotionalButtonHelper {
		[MethodImpl (MethodImplOptions.NoInlining)]
		static AffirmPromotionalButtonHelper () {}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		static readonly NativeHandle class_ptr;
	}

	/// <summary>
	/// Each property returns the native NSString exported under the symbol name passed to
	/// GetStringConstant, looked up on first read and afterwards served from its own static field.
	/// </summary>
	public static class Constants {
		[MethodImpl (MethodImplOptions.NoInlining)]
		static Constants () {}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		static NSString? _AFFIRM_CA_DOMAIN;
		[Field ("AFFIRM_CA_DOMAIN", "__Internal")]
		public static NSString AFFIRM_CA_DOMAIN {
			[MethodImpl (MethodImplOptions.NoInlining)]
			get {
				// Copying the cache into a local first means the null check and the return use the
				// same reference even if another thread writes the field in between.
				NSString? ret = _AFFIRM_CA_DOMAIN;
				// No lock guards this: two threads reading for the first time at once can both do
				// the lookup, and each stores what it found. If the lookup yields null, the field
				// stays null and the next read looks up again.
				if (ret is null){
					// The null-forgiving operator only silences the compiler, so a null lookup
					// result still reaches the caller despite the non-nullable property type.
					ret = Dlfcn.GetStringConstant (ObjCRuntime.Libraries.__Internal.Handle, "AFFIRM_CA_DOMAIN")!;
					_AFFIRM_CA_DOMAIN = ret;
				}
				return ret;
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		static NSString? _AFFIRM_CHECKOUT_CANCELLATION_URL;
		[Field ("AFFIRM_CHECKOUT_CANCELLATION_URL", "__Internal")]
		public static NSString AFFIRM_CHECKOUT_CANCELLATION_URL {
			[MethodImpl (MethodImplOptions.NoInlining)]
			get {
				NSString? ret = _AFFIRM_CHECKOUT_CANCELLATION_URL;
				if (ret is null){
					// Same read-once pattern; the getter uses this literal, not the Field
					// attribute, so renaming the symbol means changing both.
					ret = Dlfcn.GetStringConstant (ObjCRuntime.Libraries.__Internal.Handle, "AFFIRM_CHECKOUT_CANCELLATION_URL")!;
					_AFFIRM_CHECKOUT_CANCELLATION_URL = ret;
				}
				return ret;
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		static NSString? _AFFIRM_CHECKOUT_CONFIRMATION_URL;
		[Field ("AFFIRM_CHECKOUT_CONFIRMATION_URL", "__Internal")]
		public static NSString AFFIRM_CHECKOUT_CONFIRMATION_URL {
			[MethodImpl (MethodImplOptions.NoInlining)]
			get {
				NSString? ret = _AFFIRM_CHECKOUT_CONFIRMATION_URL;
				if (ret is null){
					ret = Dlfcn.GetStringConstant (ObjCRuntime.Libraries.__Internal.Handle, "AFFIRM_CHECKOUT_CONFIRMATION_URL")!;
					_AFFIRM_CHECKOUT_CONFIRMATION_URL = ret;
				}
				return ret;
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		static NSString? _AFFIRM_MAX_PROMO_AMOUNT;
		[Field ("AFFIRM_MAX_PROMO_AMOUNT", "__Internal")]
		public static NSString AFFIRM_MAX_PROMO_AMOUNT {
			[MethodImpl (MethodImplOptions.NoInlining)]
			get {
				NSString? ret = _AFFIRM_MAX_PROMO_AMOUNT;
				if (ret is null){
					// Despite the name, the value is looked up and returned as an NSString, not as
					// a number.
					ret = Dlfcn.GetStringConstant (ObjCRuntime.Libraries.__Internal.Handle, "AFFIRM_MAX_PROMO_AMOUNT")!;
					_AFFIRM_MAX_PROMO_AMOUNT = ret;
				}
				return ret;
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		static NSString? _AFFIRM_PREQUAL_REFERRING_URL;
		[Field ("AFFIRM_PREQUAL_REFERRING_URL", "__Internal")]
		public static NSString AFFIRM_PREQUAL_REFERRING_URL {
			[MethodImpl (MethodImplOptions.NoInlining)]
			get {
				NSString? ret = _AFFIRM_PREQUAL_REFERRING_URL;
				if (ret is null){
					ret = Dlfcn.GetStringConstant (ObjCRuntime.Libraries.__Internal.Handle, "AFFIRM_PREQUAL_REFERRING_URL")!;
					_AFFIRM_PREQUAL_REFERRING_URL = ret;
				}
				return ret;
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		static NSString? _AFFIRM_US_DOMAIN;
		[Field ("AFFIRM_US_DOMAIN", "__Internal")]
		public static NSString AFFIRM_US_DOMAIN {
			[MethodImpl (MethodImplOptions.NoInlining)]
			get {
				NSString? ret = _AFFIRM_US_DOMAIN;
				if (ret is null){
					ret = Dlfcn.GetStringConstant (ObjCRuntime.Libraries.__Internal.Handle, "AFFIRM_US_DOMAIN")!;
					_AFFIRM_US_DOMAIN = ret;
				}
				return ret;
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		static NSString? _AffirmFontFamilyNameAlmaMono;
		[Field ("AffirmFontFamilyNameAlmaMono", "__Internal")]
		public static NSString AffirmFontFamilyNameAlmaMono {
			[MethodImpl (MethodImplOptions.NoInlining)]
			get {
				NSString? ret = _AffirmFontFamilyNameAlmaMono;
				if (ret is null){
					// The font-name constants below follow the same pattern, each with its own
					// cache field, so reading one never triggers lookups for the others.
					ret = Dlfcn.GetStringConstant (ObjCRuntime.Libraries.__Internal.Handle, "AffirmFontFamilyNameAlmaMono")!;
					_AffirmFontFamilyNameAlmaMono = ret;
				}
				return ret;
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		static NSString? _AffirmFontFamilyNameCalibre;
		[Field ("AffirmFontFamilyNameCalibre", "__Internal")]
		public static NSString AffirmFontFamilyNameCalibre {
			[MethodImpl (MethodImplOptions.NoInlining)]
			get {
				NSString? ret = _AffirmFontFamilyNameCalibre;
				if (ret is null){
					ret = Dlfcn.GetStringConstant (ObjCRuntime.Libraries.__Internal.Handle, "AffirmFontFamilyNameCalibre")!;
					_AffirmFontFamilyNameCalibre = ret;
				}
				return ret;
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		static NSString? _AffirmFontNameAlmaMonoBold;
		[Field ("AffirmFontNameAlmaMonoBold", "__Internal")]
		public static NSString AffirmFontNameAlmaMonoBold {
			[MethodImpl (MethodImplOptions.NoInlining)]
			get {
				NSString? ret = _AffirmFontNameAlmaMonoBold;
				if (ret is null){
					ret = Dlfcn.GetStringConstant (ObjCRuntime.Libraries.__Internal.Handle, "AffirmFontNameAlmaMonoBold")!;
					_AffirmFontNameAlmaMonoBold = ret;
				}
				return ret;
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		static NSString? _AffirmFontNameCalibreBold;
		[Field ("AffirmFontNameCalibreBold", "__Internal")]
		public static NSString AffirmFontNameCalibreBold {
			[MethodImpl (MethodImplOptions.NoInlining)]
			get {
				NSString? ret = _AffirmFontNameCalibreBold;
				if (ret is null){
					ret = Dlfcn.GetStringConstant (ObjCRuntime.Libraries.__Internal.Handle, "AffirmFontNameCalibreBold")!;
					_AffirmFontNameCalibreBold = ret;
				}
				return ret;
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		static NSString? _AffirmFontNameCalibreMedium;
		[Field ("AffirmFontNameCalibreMedium", "__Internal")]
		public static NSString AffirmFontNameCalibreMedium {
			[MethodImpl (MethodImplOptions.NoInlining)]
			get {
				NSString? ret = _AffirmFontNameCalibreMedium;
				if (ret is null){
					ret = Dlfcn.GetStringConstant (ObjCRuntime.Libraries.__Internal.Handle, "AffirmFontNameCalibreMedium")!;
					_AffirmFontNameCalibreMedium = ret;
				}
				return ret;
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		static NSString? _AffirmFontNameCalibreRegular;
		[Field ("AffirmFontNameCalibreRegular", "__Internal")]
		public static NSString AffirmFontNameCalibreRegular {
			[MethodImpl (MethodImplOptions.NoInlining)]
			get {
				NSString? ret = _AffirmFontNameCalibreRegular;
				if (ret is null){
					ret = Dlfcn.GetStringConstant (ObjCRuntime.Libraries.__Internal.Handle, "AffirmFontNameCalibreRegular")!;
					_AffirmFontNameCalibreRegular = ret;
				}
				return ret;
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		static NSString? _AffirmFontNameCalibreSemibold;
		[Field ("AffirmFontNameCalibreSemibold", "__Internal")]
		public static NSString AffirmFontNameCalibreSemibold {
			[MethodImpl (MethodImplOptions.NoInlining)]
			get {
				NSString? ret = _AffirmFontNameCalibreSemibold;
				if (ret is null){
					ret = Dlfcn.GetStringConstant (ObjCRuntime.Libraries.__Internal.Handle, "AffirmFontNameCalibreSemibold")!;
					_AffirmFontNameCalibreSemibold = ret;
				}
				return ret;
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		static NSString? _ValvoDorErrorDomain;
		[Field ("ValvoDorErrorDomain", "__Internal")]
		public static NSString ValvoDorErrorDomain {
			[MethodImpl (MethodImplOptions.NoInlining)]
			get {
				NSString? ret = _ValvoDorErrorDomain;
				if (ret is null){
					// Last of the cached constants, read through the same process handle as all
					// the others in this class.
					ret = Dlfcn.GetStringConstant (ObjCRuntime.Libraries.__Internal.Handle, "ValvoDorErrorDomain")!;
					_ValvoDorErrorDomain = ret;
				}
				return ret;
			}
		}
	}

	public static class NSBundleUtils {
		[MethodImpl (MethodImplOptions.NoInlining)]
		static NSBundleUtils () {}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		static readonly NativeHandle class_ptr;
	}

	public static class NSDecimalNumberUtils {
		[MethodImpl (MethodImplOptions.NoInlining)]
		static NSDecimalNumberUtils () {}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		static readonly NativeHandle class_ptr;
	}

	public static class NSDictionaryUtils {
		[MethodImpl (MethodImplOptions.NoInlining)]
		static NSDictionaryUtils () {}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		static readonly NativeHandle class_ptr;
	}

	public static class NSStringUtils {
		[MethodImpl (MethodImplOptions.NoInlining)]
		static NSStringUtils () {}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		static readonly NativeHandle class_ptr;
	}

	/// <summary>
	/// [Native] sizes the enum as a native word on the Objective-C side. Members take implicit
	/// values from 0, so Unknown is 0 and UnionPay is 7; AffirmBrand.Type sends these as ulong.
	/// </summary>
	[Native]
	public enum AffirmBrandType : ulong {
		Unknown,
		Visa,
		Amex,
		Mastercard,
		Discover,
		Jcb,
		DinersClub,
		UnionPay,
	}

	/// <summary>
	/// Signed native values from Default = 0 to BlueBlack = 4. Inserting a member before the end
	/// shifts every later value, and the native side then reads a different color.
	/// </summary>
	[Native]
	public enum AffirmColorType : long {
		Default,
		Blue,
		Black,
		White,
		BlueBlack,
	}

	/// <summary>
	/// Production = 0 and Sandbox = 1.
	/// </summary>
	[Native]
	public enum AffirmEnvironment : long {
		Production,
		Sandbox,
	}

	/// <summary>
	/// Unsigned native values: Get = 0, Post = 1.
	/// </summary>
	[Native]
	public enum AffirmHTTPMethod : ulong {
		Get,
		Post,
	}

	/// <summary>
	/// Us = 0 and Ca = 1.
	/// </summary>
	[Native]
	public enum AffirmLocale : long {
		Us,
		Ca,
	}

	/// <summary>
	/// Name = 0 through SymbolHollow = 3.
	/// </summary>
	[Native]
	public enum AffirmLogoType : long {
		Name,
		Text,
		Symbol,
		SymbolHollow,
	}

	/// <summary>
	/// None = 0 through Search = 8; the order must stay in step with the native enumeration, since
	/// only the number crosses to native code.
	/// </summary>
	[Native]
	public enum AffirmPageType : long {
		None,
		Banner,
		Cart,
		Category,
		Homepage,
		Landing,
		Payment,
		Product,
		Search,
	}

	/// <summary>
	/// Binds two C functions exported by the main program; each takes one enum value, passed as its
	/// native-sized integer, and returns an NSString.
	/// </summary>
	internal static class CFunctions {
		[DllImport ("__Internal", EntryPoint = "FormatAffirmPageTypeString")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		static extern NSString FormatAffirmPageTypeString (AffirmPageType type);

		[DllImport ("__Internal", EntryPoint = "FormatAffirmColorString")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		static extern NSString FormatAffirmColorString (AffirmColorType type);
	}

	/// <summary>
	/// Invoked through SDAffirmRequestHandler.Invoke with the converted response and error.
	/// </summary>
	public delegate void AffirmRequestHandler (NSAttributedString? loanInformation, NSError? error);

	/// <summary>
	/// The attribute records that checkoutCancelled: is required, takes one UIViewController passed
	/// by value and is an instance method, not a property.
	/// </summary>
	[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "CheckoutCancelled", Selector = "checkoutCancelled:", ParameterType = new Type [] { typeof (UIViewController) }, ParameterByRef = new bool [] { false })]
	public interface IAffirmCheckoutDelegate : INativeObject, IDisposable {

		[MethodImpl (MethodImplOptions.NoInlining)]
		[Foundation.Preserve (Conditional = true)]
		[Export ("checkoutCancelled:")]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		void CheckoutCancelled (UIViewController checkoutViewController);
	}

	/// <summary>
	/// Records toJSONDictionary as a required instance method returning NSMutableDictionary;
	/// AffirmBillingDetail and AffirmCheckout declare this interface.
	/// </summary>
	[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "ToJSONDictionary", Selector = "toJSONDictionary", ReturnType = typeof (NSMutableDictionary))]
	public interface IAffirmJSONifiable : INativeObject, IDisposable {

		[MethodImpl (MethodImplOptions.NoInlining)]
		[Foundation.Preserve (Conditional = true)]
		[Export ("toJSONDictionary")]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		NSMutableDictionary? ToJSONDictionary ();
	}

	/// <summary>
	/// Register with true binds this managed type to the native class of the same name, not to a
	/// new one.
	/// </summary>
	[Register ("AffirmActivityIndicatorView", true)]
	public class AffirmActivityIndicatorView : UIView {
		[MethodImpl (MethodImplOptions.NoInlining)]
		static AffirmActivityIndicatorView () {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("startAnimating")]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual void StartAnimating ()
		{
			// IsDirectBinding is true when the object is exactly the bound type. For a managed
			// subclass, the message goes to SuperHandle via objc_msgSendSuper so it reaches the
			// native implementation and does not loop back into a managed override.
			if (IsDirectBinding) {
				Messaging.void_objc_msgSend (this.Handle, Selector.GetHandle ("startAnimating"));
			} else {
				Messaging.void_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("startAnimating"));
			}
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("stopAnimating")]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual void StopAnimating ()
		{
			if (IsDirectBinding) {
				Messaging.void_objc_msgSend (this.Handle, Selector.GetHandle ("stopAnimating"));
			} else {
				Messaging.void_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("stopAnimating"));
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual UIColor? BackgroundTintColor {
			[MethodImpl (MethodImplOptions.NoInlining)]
			[Export ("setBackgroundTintColor:", ArgumentSemantic.Retain)]
			set {
				if (IsDirectBinding) {
					// The color's handle is sent as a pointer; under the Retain semantic the
					// native object keeps its own reference to it.
					Messaging.void_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("setBackgroundTintColor:"), value.GetHandle ());
				} else {
					Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("setBackgroundTintColor:"), value.GetHandle ());
				}
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual bool IsAnimating {
			[MethodImpl (MethodImplOptions.NoInlining)]
			[Export ("setIsAnimating:")]
			set {
				if (IsDirectBinding) {
					// Only a setter is bound here, so a value written cannot be read back through
					// this class.
					Messaging.void_objc_msgSend_bool (this.Handle, Selector.GetHandle ("setIsAnimating:"), value);
				} else {
					Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, Selector.GetHandle ("setIsAnimating:"), value);
				}
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual NFloat LineWidth {
			[MethodImpl (MethodImplOptions.NoInlining)]
			[Export ("setLineWidth:")]
			set {
				if (IsDirectBinding) {
					// NFloat matches the native CGFloat, whose width follows the platform's
					// pointer size.
					Messaging.void_objc_msgSend_NFloat (this.Handle, Selector.GetHandle ("setLineWidth:"), value);
				} else {
					Messaging.void_objc_msgSendSuper_NFloat (this.SuperHandle, Selector.GetHandle ("setLineWidth:"), value);
				}
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual UIColor? ProgressTintColor {
			[MethodImpl (MethodImplOptions.NoInlining)]
			[Export ("setProgressTintColor:", ArgumentSemantic.Retain)]
			set {
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("setProgressTintColor:"), value.GetHandle ());
				} else {
					Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("setProgressTintColor:"), value.GetHandle ());
				}
			}
		}
	}

	[Register ("AffirmBaseWebViewController", true)]
	public partial class AffirmBaseWebViewController : UIViewController, IWKNavigationDelegate, INativeObject, IDisposable, IWKUIDelegate {
		[MethodImpl (MethodImplOptions.NoInlining)]
		static AffirmBaseWebViewController () {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("dismiss")]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual void Dismiss ()
		{
			if (IsDirectBinding) {
				Messaging.void_objc_msgSend (this.Handle, Selector.GetHandle ("dismiss"));
			} else {
				Messaging.void_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("dismiss"));
			}
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("loadErrorPage:")]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual void LoadErrorPage (NSError error)
		{
			if (IsDirectBinding) {
				// Only the NSError's handle crosses to native code.
				Messaging.void_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("loadErrorPage:"), error.GetHandle ());
			} else {
				Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("loadErrorPage:"), error.GetHandle ());
			}
		}
	}

	[Register ("AffirmBillingDetail", true)]
	public partial class AffirmBillingDetail : NSObject, IAffirmJSONifiable, INativeObject, IDisposable, INSCopying {
		/// <summary>
		/// Declares both IAffirmJSONifiable and INSCopying.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		static AffirmBillingDetail () {}
	}

	[Register ("AffirmBrand", true)]
	public class AffirmBrand : NSObject {
		[MethodImpl (MethodImplOptions.NoInlining)]
		static AffirmBrand () {}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual nint Length {
			[MethodImpl (MethodImplOptions.NoInlining)]
			[Export ("setLength:")]
			set {
				if (IsDirectBinding) {
					// The value is sent as a native-width signed integer.
					Messaging.void_objc_msgSend_nint (this.Handle, Selector.GetHandle ("setLength:"), value);
				} else {
					Messaging.void_objc_msgSendSuper_nint (this.SuperHandle, Selector.GetHandle ("setLength:"), value);
				}
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual string? Name {
			[MethodImpl (MethodImplOptions.NoInlining)]
			[Export ("setName:", ArgumentSemantic.Retain)]
			set {
				// CreateNative makes a native NSString holding our own reference; it is released
				// once the message returns, while the native setter, under the Retain semantic,
				// keeps its own.
				var nsvalue = NSString.CreateNative (value);
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("setName:"), nsvalue);
				} else {
					Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("setName:"), nsvalue);
				}
				NSString.ReleaseNative (nsvalue);
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual string? RangeEnd {
			[MethodImpl (MethodImplOptions.NoInlining)]
			[Export ("setRangeEnd:", ArgumentSemantic.Retain)]
			set {
				var nsvalue = NSString.CreateNative (value);
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("setRangeEnd:"), nsvalue);
				} else {
					Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("setRangeEnd:"), nsvalue);
				}
				NSString.ReleaseNative (nsvalue);
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual string? RangeStart {
			[MethodImpl (MethodImplOptions.NoInlining)]
			[Export ("setRangeStart:", ArgumentSemantic.Retain)]
			set {
				var nsvalue = NSString.CreateNative (value);
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("setRangeStart:"), nsvalue);
				} else {
					Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("setRangeStart:"), nsvalue);
				}
				NSString.ReleaseNative (nsvalue);
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual AffirmBrandType Type {
			[MethodImpl (MethodImplOptions.NoInlining)]
			[Export ("setType:", ArgumentSemantic.Assign)]
			set {
				if (IsDirectBinding) {
					// The enum is widened to ulong for the unsigned native parameter; for example,
					// Amex goes across as 2.
					Messaging.void_objc_msgSend_UInt64 (this.Handle, Selector.GetHandle ("setType:"), (ulong) value);
				} else {
					Messaging.void_objc_msgSendSuper_UInt64 (this.SuperHandle, Selector.GetHandle ("setType:"), (ulong) value);
				}
			}
		}
	}

	[Register ("AffirmCardInfoViewController", true)]
	public class AffirmCardInfoViewController : UIViewController {
		[MethodImpl (MethodImplOptions.NoInlining)]
		static AffirmCardInfoViewController () {}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public IAffirmCheckoutDelegate Delegate {
			// The as cast yields null for an implementation that is not an NSObject, and that
			// clears the native delegate. No getter is bound.
			[MethodImpl (MethodImplOptions.NoInlining)]
			set { WeakDelegate = value as NSObject; }
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual NSObject? WeakDelegate {
			// Under the Weak semantic the native side does not retain the delegate, so the caller
			// must keep its own reference for as long as callbacks are wanted.
			[MethodImpl (MethodImplOptions.NoInlining)]
			[Export ("setDelegate:", ArgumentSemantic.Weak)]
			set {
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("setDelegate:"), value.GetHandle ());
				} else {
					Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("setDelegate:"), value.GetHandle ());
				}
			}
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected override void Dispose (bool disposing)
		{
			base.Dispose (disposing);
		}
	}

	[Register ("AffirmCardValidator", true)]
	public class AffirmCardValidator : NSObject {
		[MethodImpl (MethodImplOptions.NoInlining)]
		static AffirmCardValidator () {}
	}

	[Register ("AffirmCheckout", true)]
	public partial class AffirmCheckout : NSObject, IAffirmJSONifiable, INativeObject, IDisposable, INSCopying {
		[MethodImpl (MethodImplOptions.NoInlining)]
		static AffirmCheckout () {}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual AffirmBillingDetail? Billing {
			[MethodImpl (MethodImplOptions.NoInlining)]
			[Export ("setBilling:", ArgumentSemantic.Copy)]
			set {
				// Under the Copy semantic the native side stores a copy, so later changes to the
				// passed billing object are not seen by the checkout.
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("setBilling:"), value.GetHandle ());
				} else {
					Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("setBilling:"), value.GetHandle ());
				}
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual string? Caas {
			[MethodImpl (MethodImplOptions.NoInlining)]
			[Export ("setCaas:")]
			set {
				// Same create, send and release sequence as the other string setters; no argument
				// semantic is declared for this one.
				var nsvalue = NSString.CreateNative (value);
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("setCaas:"), nsvalue);
				} else {
					Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("setCaas:"), nsvalue);
				}
				NSString.ReleaseNative (nsvalue);
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		[SupportedOSPlatform ("ios")]
		[ObsoletedOSPlatform ("ios13.0", "Use totalAmount instead.")]
		public virtual NSDecimalNumber PayoutAmount {
			[MethodImpl (MethodImplOptions.NoInlining)]
			[Export ("setPayoutAmount:", ArgumentSemantic.Copy)]
			set {
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("setPayoutAmount:"), value.GetHandle ());
				} else {
					Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("setPayoutAmount:"), value.GetHandle ());
				}
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual bool SendShippingAddress {
			[MethodImpl (MethodImplOptions.NoInlining)]
			[Export ("setSendShippingAddress:")]
			set {
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_bool (this.Handle, Selector.GetHandle ("setSendShippingAddress:"), value);
				} else {
					Messaging.void_objc_msgSendSuper_bool (this.SuperHandle, Selector.GetHandle ("setSendShippingAddress:"), value);
				}
			}
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual NSDecimalNumber TotalAmount {
			[MethodImpl (MethodImplOptions.NoInlining)]
			[Export ("setTotalAmount:", ArgumentSemantic.Copy)]
			set {
				if (IsDirectBinding) {
					// Sent as a pointer to the decimal number's handle and, under Copy, stored as
					// a copy on the native side.
					Messaging.void_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("setTotalAmount:"), value.GetHandle ());
				} else {
					Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("setTotalAmount:"), value.GetHandle ());
				}
			}
		}
	}

	[Register ("AffirmCheckoutClient", true)]
	public class AffirmCheckoutClient : AffirmClient {
		[MethodImpl (MethodImplOptions.NoInlining)]
		static AffirmCheckoutClient () {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("init")]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public AffirmCheckoutClient () : base (NSObjectFlag.Empty)
		{
			// Compares the assembly of the runtime type with the executing assembly; a subclass
			// declared in another assembly gets false and is initialized through the superclass
			// path.
			IsDirectBinding = GetType ().Assembly == global::System.Reflection.Assembly.GetExecutingAssembly ();
			if (IsDirectBinding) {
				// InitializeHandle adopts the pointer returned by init as this object's native
				// handle; the string names the selector it came from.
				InitializeHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected AffirmCheckoutClient (NSObjectFlag t) : base (t) {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected internal AffirmCheckoutClient (NativeHandle handle) : base (handle) {}
	}

	/// <summary>
	/// Lets managed code call the checkout delegate methods on a native object through its handle;
	/// every call is a direct objc_msgSend, with no superclass path.
	/// </summary>
	internal sealed class AffirmCheckoutDelegateWrapper : BaseWrapper, IAffirmCheckoutDelegate, INativeObject, IDisposable {
		internal AffirmCheckoutDelegateWrapper (IntPtr handle, bool owns) : base (handle, owns) {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("checkout:completedWithToken:")]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public void Checkout (AffirmCheckoutViewController checkoutViewController, string checkoutToken)
		{
			// Arguments are checked before anything native is created or sent, so a null throws
			// ArgumentNullException and no message goes out.
			if (checkoutViewController == null)
				throw new ArgumentNullException ("checkoutViewController");
			if (checkoutToken == null)
				throw new ArgumentNullException ("checkoutToken");
			// The token needs a native NSString for the message; the finally disposes it even if
			// sending throws.
			var nsString = new NSString (checkoutToken);
			try {
				Messaging.void_objc_msgSend_IntPtr_IntPtr (this.Handle, Selector.GetHandle ("checkout:completedWithToken:"), checkoutViewController.Handle, nsString.Handle);
			} finally {
				nsString.Dispose ();
			}
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("vcnCheckout:completedWithCreditCard:")]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public void VcnCheckout (UIViewController checkoutViewController, AffirmCreditCard creditCard)
		{
			if (checkoutViewController == null)
				throw new ArgumentNullException ("checkoutViewController");
			if (creditCard == null)
				throw new ArgumentNullException ("creditCard");
			// Both handles are passed straight through, since no temporary native object is
			// needed.
			Messaging.void_objc_msgSend_IntPtr_IntPtr (this.Handle, Selector.GetHandle ("vcnCheckout:completedWithCreditCard:"), checkoutViewController.Handle, creditCard.Handle);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("checkoutCancelled:")]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public void CheckoutCancelled (UIViewController checkoutViewController)
		{
			if (checkoutViewController == null)
				throw new ArgumentNullException ("checkoutViewController");
			// One-argument form; the two-argument overload below sends a different selector.
			Messaging.void_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("checkoutCancelled:"), checkoutViewController.Handle);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("checkoutCancelled:checkoutCanceledWithReason:")]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public void CheckoutCancelled (AffirmCheckoutViewController checkoutViewController, AffirmReasonCode reasonCode)
		{
			if (checkoutViewController == null)
				throw new ArgumentNullException ("checkoutViewController");
			// Both handles become the two arguments of
			// checkoutCancelled:checkoutCanceledWithReason:.
			Messaging.void_objc_msgSend_IntPtr_IntPtr (this.Handle, Selector.GetHandle ("checkoutCancelled:checkoutCanceledWithReason:"), checkoutViewController.Handle, reasonCode.Handle);
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("checkout:didFailWithError:")]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public void Checkout (AffirmCheckoutViewController checkoutViewController, NSError error)
		{
			if (checkoutViewController == null)
				throw new ArgumentNullException ("checkoutViewController");
			if (error == null)
				throw new ArgumentNullException ("error");
			// Both arguments were null-checked above, so the two handles come from non-null
			// objects.
			Messaging.void_objc_msgSend_IntPtr_IntPtr (this.Handle, Selector.GetHandle ("checkout:didFailWithError:"), checkoutViewController.Handle, error.Handle);
		}
	}
}
