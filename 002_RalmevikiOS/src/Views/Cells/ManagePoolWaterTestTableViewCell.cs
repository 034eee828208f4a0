/*
 * Styles a water-test cell as a white, rounded card with a soft shadow. When accessibility font
 * sizes are on, it switches the content stack to a vertical layout. The date, percentage,
 * progress, link and image outlets are declared for the designer and are only disposed in
 * ReleaseDesignerOutlets; this class never sets them.
 */
using Foundation;
using Ralmevik.iOS.View.Base;
using UIKit;
using MvvmCross;
using Ralmevik.Core.Intefaces.ViewModel.Services;
using Ralmevik.iOS.Util;
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.iOS.Views.Cells
{
	[Register("ManagePoolWaterTestTableViewCell")]
	public class ManagePoolWaterTestTableViewCell : BaseTableViewCell
	{
		protected override void Setup()
		{
			// The shadow is a light gray at 0.93 on each RGB channel, fully opaque. It is drawn 3
			// points below the card with a 1-point blur radius.
			CardHolder.Layer.ShadowColor = UIColor.FromRGBA(0.93f, 0.93f, 0.93f, 1).CGColor;
			CardHolder.Layer.ShadowOpacity = 1;
			CardHolder.Layer.ShadowOffset = new CoreGraphics.CGSize(0, 3);
			CardHolder.Layer.ShadowRadius = 1;
			// Colors.White is converted to a UIColor, giving the card a white fill that the gray
			// shadow stands out against.
			CardHolder.BackgroundColor = Colors.White.ToPlatformColor();
			// A 6-point radius rounds the card. MasksToBounds is left unset, so the shadow outside
			// the bounds still draws.
			CardHolder.Layer.CornerRadius = 6;
		}

		protected override void ApplyBindings()
		{
			var timeZoneService = Mvx.IoCProvider.Resolve<ITimeZoneDateService>();
			// Only the accessibility case changes the axis; otherwise the stack view keeps
			// whatever axis it already has.
			if (DeviceHelper.IsAccessibilityFontEnabled())
			{
                // Stacking the content vertically gives each part the full cell width when text is
                // larger.
                ContentStackView.Axis = UILayoutConstraintAxis.Vertical;
            }
        }

		[Outlet]
		private UIView CardHolder { get; set; }

		[Outlet]
		private UIStackView ContentStackView { get; set; }

		[Outlet]
		private UILabel DateLabel1 { get; set; }

		[Outlet]
		private UILabel DateLabel2 { get; set; }

		[Outlet]
		private UIButton FullResultLinkButton { get; set; }

		[Outlet]
		private UIImageView ImageView { get; set; }

		[Outlet]
		private UILabel PercentLabel1 { get; set; }

		[Outlet]
		private UILabel PercentLabel2 { get; set; }

		[Outlet]
		private UIProgressView ProgressBar1 { get; set; }

		[Outlet]
		private UIProgressView ProgressBar2 { get; set; }

		[Outlet]
		private UIStackView ProgressView1 { get; set; }

		[Outlet]
		private UIStackView ProgressView2 { get; set; }

		private void ReleaseDesignerOutlets()
		{
			if (CardHolder != null)
			{
				CardHolder.Dispose();
				CardHolder = null;
			}

			if (ContentStackView != null)
			{
				ContentStackView.Dispose();
				ContentStackView = null;
			}

			if (DateLabel1 != null)
			{
				DateLabel1.Dispose();
				DateLabel1 = null;
			}

			if (DateLabel2 != null)
			{
				DateLabel2.Dispose();
				DateLabel2 = null;
			}

			if (FullResultLinkButton != null)
			{
				FullResultLinkButton.Dispose();
				FullResultLinkButton = null;
			}

			if (ImageView != null)
			{
				ImageView.Dispose();
				ImageView = null;
			}

			if (PercentLabel1 != null)
			{
				PercentLabel1.Dispose();
				PercentLabel1 = null;
			}

			if (PercentLabel2 != null)
			{
				PercentLabel2.Dispose();
				PercentLabel2 = null;
			}

			if (ProgressBar1 != null)
			{
				ProgressBar1.Dispose();
				ProgressBar1 = null;
			}

			if (ProgressBar2 != null)
			{
				ProgressBar2.Dispose();
				ProgressBar2 = null;
			}

			if (ProgressView1 != null)
			{
				ProgressView1.Dispose();
				ProgressView1 = null;
			}

			if (ProgressView2 != null)
			{
				ProgressView2.Dispose();
				ProgressView2 = null;
			}
		}
	}
}
