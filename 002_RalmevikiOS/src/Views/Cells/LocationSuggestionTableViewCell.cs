/*
 * Location suggestion row: an MvvmCross binding shows the LocationSuggestionCellViewModel's
 * DescriptionText in a single label, and ReleaseDesignerOutlets disposes that label.
 */
using Foundation;
using Ralmevik.iOS.View.Base;
using UIKit;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("LocationSuggestionTableViewCell")]
	public class LocationSuggestionTableViewCell : BaseTableViewCell
    {
        protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<LocationSuggestionTableViewCell, LocationSuggestionCellViewModel>();
			set.Bind(DescriptionLabel).To(vm => vm.DescriptionText);
			// Apply activates the binding; before this call the label is not updated from the view
			// model.
			set.Apply();
		}

		[Outlet]
		private UILabel DescriptionLabel { get; set; }

		private void ReleaseDesignerOutlets()
		{
			if (DescriptionLabel != null)
			{
				DescriptionLabel.Dispose();
				DescriptionLabel = null;
			}
		}
	}
}
