// The SDK's as-low-as pieces the app's product page uses: the options the page is drawn with,
// and the page itself (a web page of the SDK, reporting its failures to the prequal delegate).
using System;
using Foundation;
using UIKit;
using WebKit;

namespace ValvoDor {
	public class AffirmAsLowAsOptions : NSObject {
		public UIColor LowerHalfBackgroundColor { get; set; }
		public UIColor LowerHalfPrequalifyLabelColor { get; set; }
		public UIColor LowerHalfLearnMoreLinkColor { get; set; }
		public UIColor LowerHalfTermsColor { get; set; }
		public UIColor ModalTotalHeaderTextColor { get; set; }
		public bool ModalLogoBadgeHidden { get; set; }
	}

	/// <summary>The as-low-as page for a price, drawn with the options given.</summary>
	public class AffirmCartWebViewController : AffirmBaseWebViewController {
		public AffirmCartWebViewController (AffirmAsLowAsOptions options, string price)
		{
			Options = options;
			Price = price;
		}

		public AffirmAsLowAsOptions Options { get; }

		public string Price { get; }

		public IAffirmPrequalDelegate Delegate { get; set; }

		public override void ViewDidLoad ()
		{
			base.ViewDidLoad ();
			View.BackgroundColor = Options?.LowerHalfBackgroundColor;
			var label = new UILabel { Text = Price, TextColor = Options?.LowerHalfPrequalifyLabelColor, Lines = 0 };
			View.AddSubview (label);
		}
	}
}
