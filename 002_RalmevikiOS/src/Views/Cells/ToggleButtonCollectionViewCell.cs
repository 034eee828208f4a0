/*
 * Binds one CompactRoundedCornerButton in a collection cell to a ToggleButtonCellViewModel: its
 * title, tap command and selected look all come from the view model.
 */
using Foundation;
using Ralmevik.iOS.Views.Base;
using Ralmevik.iOS.ViewModels;
using MvvmCross.Binding.BindingContext;
using UIKit;
using Ralmevik.iOS.Extensions;
using MvvmCross.Platforms.Ios.Binding;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("ToggleButtonCollectionViewCell")]
	public class ToggleButtonCollectionViewCell : BaseCollectionViewCell
	{
		protected override void ApplyBindings()
		{
            var set = this.CreateBindingSet<ToggleButtonCollectionViewCell, Core.ViewModels.Cells.ToggleButtonCellViewModel>();
            set.Bind(Button).For("Title").To(vm => vm.Title);
			set.Bind(Button).For(v => v.BindTouchUpInside()).To(vm => vm.ButtonCommand);
			// UIButton does not flip Selected on its own when tapped, so the selected look changes
			// only when the view model's Selected changes after ButtonCommand runs.
			set.Bind(Button).For(v => v.Selected).To(vm => vm.Selected);
			set.Apply();
		}

		[Outlet]
		Ralmevik.iOS.CustomControls.CompactRoundedCornerButton Button { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (Button != null) {
				Button.Dispose ();
				Button = null;
			}
		}
	}
}
