/*
 * A registered table view cell with an underlined title, exposing two buttons, a root view and
 * three layout constraints as outlets. The constraints cover the leading, trailing and text
 * margins, and the class adds three write-only integer properties.
 */
using Foundation;
using UIKit;
using MvvmCross.Platforms.Ios.Binding.Views;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("TextWithUnderlineTableViewCell")]
	public class TextWithUnderlineTableViewCell : BaseTableViewCell
	{
		#region ViewLifecycle

		protected override void Setup ()
		{
		}

		protected override void ApplyBindings ()
		{
                                   }

		#endregion

		public int NeedMargin { set => _ = value; }

		public int RoundBottom { set => _ = value; }

		public int TextLabelLeftMargin { set => _ = value; }

		[Outlet]
		UIKit.NSLayoutConstraint MarginLeading { get; set; }

		[Outlet]
		UIKit.NSLayoutConstraint MarginTrailling { get; set; }

		[Outlet]
		UIKit.UIView RootView { get; set; }

		[Outlet]
		UIKit.NSLayoutConstraint TextLeftMargin { get; set; }

		/// <summary>
		/// Both underline outlets are UIButton, including the one named as a label, so the layout
		/// must connect a button to each.
		/// </summary>
		[Outlet]
		UIKit.UIButton UnderlineTitleButton { get; set; }

		[Outlet]
		UIKit.UIButton UnderlineTitleLabel { get; set; }

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
