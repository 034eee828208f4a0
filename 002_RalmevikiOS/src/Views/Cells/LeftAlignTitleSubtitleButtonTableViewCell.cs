/*
 * One MvvmCross binding set connects the two labels and the rounded button to a
 * LeftAlignTitleSubtitleButtonCellViewModel, and ReleaseDesignerOutlets disposes the three
 * outlets.
 */
using Foundation;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Table cell with a left-aligned title, subtitle and call-to-action button.
    /// </summary>
    [Register("LeftAlignTitleSubtitleButtonTableViewCell")]
	public class LeftAlignTitleSubtitleButtonTableViewCell : BaseTableViewCell
	{
		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<LeftAlignTitleSubtitleButtonTableViewCell, Ralmevik.Core.ViewModels.Cells.LeftAlignTitleSubtitleButtonCellViewModel>();
			// Each label gets two bindings, one for its text and one for its visibility, so the
			// view model can hide a label without clearing its text.
			set.Bind(Title).To(vm => vm.Title);
			set.Bind(Title).For(v => v.BindVisible()).To(vm => vm.ShowTitle);
			set.Bind(Subtitle).To(vm => vm.Subtitle);
			set.Bind(Subtitle).For(v => v.BindVisible()).To(vm => vm.ShowSubtitle);
			set.Bind(CTAButton).For(v => v.BindTitle()).To(vm => vm.ButtonTitle);
			// With no For target this uses the button's default binding, which runs ButtonCommand
			// on a tap.
			set.Bind(CTAButton).To(vm => vm.ButtonCommand);
			// Apply makes all the bindings above take effect; none of them update the views before
			// this call.
			set.Apply();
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
