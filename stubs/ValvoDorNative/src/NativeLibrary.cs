// Stand-in for the pay-later SDK's native library. Its classes keep the properties the binding
// sets and answer toJSONDictionary with them; the checkout screen shows the checkout page with
// a Cancel button. There is no lender behind it: a checkout can only be cancelled and a request
// to the service fails, so nothing is ever approved or charged.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Foundation;
using ObjCRuntime;
using UIKit;
using WebKit;

namespace ValvoDorNative
{
	public static class NativeLibrary
	{
		static bool loaded;

		public static void Load ()
		{
			if (loaded)
				return;
			loaded = true;
			foreach (var name in new [] { "AffirmCheckout", "AffirmItem", "AffirmProduct", "AffirmBillingDetail", "AffirmShippingDetail", "AffirmDiscount",
				"AffirmOrder", "AffirmCreditCard", "AffirmBrand", "AffirmReasonCode", "AffirmRequest", "AffirmResponse", "AffirmPromoRequest",
				"AffirmPromoResponse", "AffirmActivityIndicatorView", "AffirmPromotionalButton" })
				Runtime.RegisterNativeClass (name, new ModelClass ());
			Runtime.RegisterNativeClass ("AffirmClient", new ClientClass ());
			Runtime.RegisterNativeClass ("AffirmCheckoutClient", new ClientClass ());
			Runtime.RegisterNativeClass ("AffirmPromoClient", new ClientClass ());
			Runtime.RegisterNativeClass ("AffirmTrackerClient", new ClientClass ());
			Runtime.RegisterNativeClass ("AffirmBaseWebViewController", new WebViewControllerClass ());
			Runtime.RegisterNativeClass ("AffirmCheckoutViewController", new CheckoutViewControllerClass ());
		}

		internal const string ErrorDomain = "ValvoDorErrorDomain";

		internal static NSError Error (nint code, string description) =>
			new NSError (new NSString (ErrorDomain), code, NSDictionary.FromObjectAndKey (new NSString (description), NSError.LocalizedDescriptionKey));
	}

	// The instance variables of the native objects, by object.
	static class Ivars
	{
		static readonly ConditionalWeakTable<NSObject, Dictionary<string, object>> table = new ConditionalWeakTable<NSObject, Dictionary<string, object>> ();

		public static Dictionary<string, object> Of (NSObject o) => table.GetOrCreateValue (o);
	}

	// A model object: init, property setters (kept as they were given) and toJSONDictionary.
	class ModelClass : INativeClass
	{
		public virtual bool RespondsTo (string selector) =>
			selector == "init" || selector == "toJSONDictionary" || selector == "startAnimating" || selector == "stopAnimating"
			|| (selector.StartsWith ("set") && selector.EndsWith (":") && selector.Count (c => c == ':') == 1);

		public virtual object Send (NSObject receiver, string selector, object [] arguments)
		{
			switch (selector) {
			case "init":
				return (IntPtr) receiver.Handle;
			case "toJSONDictionary": {
				var json = new NSMutableDictionary ();
				foreach (var kv in Ivars.Of (receiver))
					if (kv.Value is not null)
						json [new NSString (SnakeCase (kv.Key))] = NSObject.FromObject (kv.Value);
				return json;
			}
			case "startAnimating":
				Ivars.Of (receiver) ["isAnimating"] = true;
				return null;
			case "stopAnimating":
				Ivars.Of (receiver) ["isAnimating"] = false;
				return null;
			}
			// set<Name>: keeps the value under <name>.
			var name = char.ToLowerInvariant (selector [3]) + selector.Substring (4, selector.Length - 5);
			Ivars.Of (receiver) [name] = Value (arguments.FirstOrDefault ());
			return null;
		}

		// Object arguments come as handles: keep the objects themselves.
		internal static object Value (object argument) => argument switch {
			IntPtr p when p != IntPtr.Zero && Runtime.GetNSObject (p) is NSObject o => o,
			NativeHandle h when Runtime.GetNSObject (h) is NSObject o => o,
			_ => argument,
		};

		static string SnakeCase (string name) => string.Concat (name.Select ((c, i) => char.IsUpper (c) && i > 0 ? "_" + char.ToLowerInvariant (c) : char.ToLowerInvariant (c).ToString ()));
	}

	// The service client: requests go to the lender's service, which this device cannot reach.
	class ClientClass : ModelClass
	{
		public override bool RespondsTo (string selector) => selector == "send:handler:" || base.RespondsTo (selector);

		public override unsafe object Send (NSObject receiver, string selector, object [] arguments)
		{
			if (selector != "send:handler:")
				return base.Send (receiver, selector, arguments);
			var block = (BlockLiteral*) (IntPtr) arguments [1];
			var error = NativeLibrary.Error (-1009, "The pay-later service cannot be reached from this device.");
			var invoke = (delegate* unmanaged<IntPtr, NativeHandle, NativeHandle, void>) block->Invoke;
			invoke ((IntPtr) block, NativeHandle.Zero, error.Handle);
			return null;
		}
	}

	// The SDK's web page controllers: dismiss, and the error page.
	class WebViewControllerClass : ModelClass
	{
		public override bool RespondsTo (string selector) => selector == "dismiss" || selector == "loadErrorPage:" || base.RespondsTo (selector);

		public override object Send (NSObject receiver, string selector, object [] arguments)
		{
			var vc = (UIViewController) receiver;
			switch (selector) {
			case "dismiss":
				vc.DismissViewController (true, null);
				return null;
			case "loadErrorPage:":
				var error = Value (arguments.FirstOrDefault ()) as NSError;
				vc.View.AddSubview (new UILabel { Text = error?.LocalizedDescription ?? "Something went wrong." });
				return null;
			}
			return base.Send (receiver, selector, arguments);
		}
	}

	// The checkout screen: the checkout page in a web view and a Cancel button. Cancelling tells
	// the delegate (checkoutCancelled:) and closes the screen; there is no way to complete.
	class CheckoutViewControllerClass : WebViewControllerClass
	{
		public override bool RespondsTo (string selector) =>
			selector == "initWithCheckoutURL:" || selector == "loadView" || base.RespondsTo (selector);

		public override object Send (NSObject receiver, string selector, object [] arguments)
		{
			var vc = (UIViewController) receiver;
			switch (selector) {
			case "initWithCheckoutURL:":
				Ivars.Of (receiver) ["checkoutURL"] = Value (arguments.FirstOrDefault ())?.ToString ();
				return (IntPtr) receiver.Handle;
			case "loadView":
				LoadView (vc);
				return null;
			}
			return base.Send (receiver, selector, arguments);
		}

		static void LoadView (UIViewController vc)
		{
			var root = new UIView (UIScreen.MainScreen.Bounds) { BackgroundColor = UIColor.White };
			var cancel = new UIButton (UIButtonType.System);
			cancel.SetTitle ("Cancel", UIControlState.Normal);
			cancel.TouchUpInside += (s, e) => Cancel (vc);
			root.AddSubview (cancel);
			var web = new WKWebView (root.Bounds, new WKWebViewConfiguration ());
			root.AddSubview (web);
			vc.View = root;
			var url = Ivars.Of (vc).TryGetValue ("checkoutURL", out var u) ? u as string : null;
			var nsurl = url is null ? null : NSUrl.FromString (url);
			if (nsurl is not null)
				web.LoadRequest (new NSUrlRequest (nsurl));
		}

		static void Cancel (UIViewController vc)
		{
			var d = Ivars.Of (vc).TryGetValue ("delegate", out var o) ? o as NSObject : null;
			if (d is not null && Runtime.ExportedMethod (d.GetType (), "checkoutCancelled:") is not null) {
				Runtime.SendMessage (d.Handle, Selector.GetHandle ("checkoutCancelled:"), (IntPtr) vc.Handle);
				return;
			}
			vc.DismissViewController (true, null);
		}
	}
}
