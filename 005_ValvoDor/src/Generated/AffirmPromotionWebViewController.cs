// The promotional-message page the app shows over a product (its "as low as" offer): a view
// holding a web view on the promotion page for the amount. When the page has loaded it hands
// the message to OnPromoSuccessful with the controller that shows it; when it fails, the
// message is empty and the error is given.
using System;
using System.Globalization;
using Foundation;
using UIKit;
using WebKit;

namespace ValvoDor {
	public class AffirmPromotionWebViewController : UIView, IWKNavigationDelegate {
		readonly WKWebView webView;

		public AffirmPromotionWebViewController (string promotionUrl, string publicKey, object environment, object runtimeEnvironment, string merchantCode, string currencyCode, double amount)
		{
			PromotionUrl = promotionUrl;
			PublicKey = publicKey;
			Environment = environment?.ToString ();
			RuntimeEnvironment = runtimeEnvironment?.ToString ();
			MerchantCode = merchantCode;
			CurrencyCode = currencyCode;
			Amount = amount;
			webView = new WKWebView (Bounds, new WKWebViewConfiguration ()) { NavigationDelegate = this };
			AddSubview (webView);
			var url = PageUrl ();
			if (url is not null)
				webView.LoadRequest (new NSUrlRequest (url));
		}

		public string PromotionUrl { get; }
		public string PublicKey { get; }
		public string Environment { get; }
		public string RuntimeEnvironment { get; }
		public string MerchantCode { get; }
		public string CurrencyCode { get; }
		public double Amount { get; }

		public Action<NSAttributedString, NSString, UIViewController, NSError> OnPromoSuccessful { get; set; }

		public IAffirmPrequalDelegate Delegate { get; set; }

		// The promotion page for the amount, in cents as the page takes it.
		NSUrl PageUrl ()
		{
			if (string.IsNullOrEmpty (PromotionUrl))
				return null;
			var separator = PromotionUrl.Contains ('?') ? "&" : "?";
			var query = "public_api_key=" + Uri.EscapeDataString (PublicKey ?? "") + "&amount=" + ((long) Math.Round (Amount * 100)).ToString (CultureInfo.InvariantCulture)
				+ "&currency=" + Uri.EscapeDataString (CurrencyCode ?? "") + "&merchant=" + Uri.EscapeDataString (MerchantCode ?? "")
				+ "&environment=" + Uri.EscapeDataString (Environment ?? "");
			return NSUrl.FromString (PromotionUrl + separator + query);
		}

		UIViewController Controller {
			get {
				for (UIResponder r = this; r is not null; r = r.NextResponder)
					if (r is UIViewController vc)
						return vc;
				return null;
			}
		}

		public void DidFinishNavigation (WKWebView webView, WKNavigation navigation)
		{
			webView.EvaluateJavaScript ("document.body.innerText", (result, error) => {
				var text = result?.ToString () ?? webView.Title ?? "";
				OnPromoSuccessful?.Invoke (new NSAttributedString (text), new NSString (text), Controller, error);
			});
		}

		public void DidFailProvisionalNavigation (WKWebView webView, WKNavigation navigation, NSError error) => Failed (error);

		public void DidFailNavigation (WKWebView webView, WKNavigation navigation, NSError error) => Failed (error);

		void Failed (NSError error)
		{
			OnPromoSuccessful?.Invoke (null, null, Controller, error);
		}

		public override void LayoutSubviews ()
		{
			base.LayoutSubviews ();
			webView.Frame = Bounds;
		}
	}
}
