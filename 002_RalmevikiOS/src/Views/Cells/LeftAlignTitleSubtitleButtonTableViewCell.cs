using Foundation;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Table cell with a left-aligned title, subtitle and call-to-action button. Nothing is bound
    /// in code.
    /// </summary>
    [Register("LeftAlignTitleSubtitleButtonTableViewCell")]
	public class LeftAlignTitleSubtitleButtonTableViewCell : BaseTableViewCell
	{
		protected override void ApplyBindings()
		{
		}

		[Outlet]
		private RoundedCornerButton CTAButton { get; set; }

		[Outlet]
		private UILabel Subtitle { get; set; }

		[Outlet]
		private UILabel Title { get; set; }

		private void ReleaseDesignerOutlets()
		{
			if (CTAButton != null)
			{
				CTAButton.Dispose();
				CTAButton = null;
			}

			if (Subtitle != null)
			{
				Subtitle.Dispose();
				Subtitle = null;
			}

			if (Title != null)
			{
				Title.Dispose();
				Title = null;
			}
		}
    }
}
