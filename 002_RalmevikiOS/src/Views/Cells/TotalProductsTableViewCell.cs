/*
 * Shows the product total and a filter label from a TotalProductsCellViewModel, with a filter area
 * that runs OnFilterClick when tapped and that the view model can hide.
 */
using Foundation;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.Utilities;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.ViewModels.Templates;
using MvvmCross.Binding.BindingContext;
using UIKit;
using MvvmCross.Platforms.Ios.Binding;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("TotalProductsTableViewCell")]
	public class TotalProductsTableViewCell : BaseTableViewCell
	{
		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<TotalProductsTableViewCell, Core.ViewModels.Cells.TotalProductsCellViewModel>();
			set.Bind(TotalProductsLabel).To(vm => vm.TotalProducts);
			set.Bind(FilterTextLabel).To(vm => vm.FilterText);
			set.Bind(FilterView).For(v => v.BindTap()).To(vm => vm.OnFilterClick);
			// Hidden is bound directly, not inverted, so FiltersHidden true hides the filter area;
			// UIKit skips hidden views in hit testing, so its tap cannot fire while hidden.
			set.Bind(FilterView).For(v => v.Hidden).To(vm => vm.FiltersHidden);
			set.Apply();
		}

		[Outlet]
		UIKit.UILabel FilterTextLabel { get; set; }

		[Outlet]
		UIKit.UIView FilterView { get; set; }

		[Outlet]
		UIKit.UILabel TotalProductsLabel { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (FilterTextLabel != null) {
				FilterTextLabel.Dispose ();
				FilterTextLabel = null;
			}

			if (FilterView != null) {
				FilterView.Dispose ();
				FilterView = null;
			}

			if (TotalProductsLabel != null) {
				TotalProductsLabel.Dispose ();
				TotalProductsLabel = null;
			}
		}
	}
}
