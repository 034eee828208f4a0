/*
 * Shows one quantity choice as a title. The view model supplies the title's text colour and the
 * cell's background, and MvvmCross's colour converter turns each into a native colour.
 */
using MvvmCross.Plugin.Color.Platforms.Ios;
using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS;
using Ralmevik.iOS.DateTimeProvider;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	[Register("QuantityOptionTableViewCell")]
	public class QuantityOptionTableViewCell : BaseTableViewCell
	{
		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<QuantityOptionTableViewCell, QuantityOptionCellViewModel>();
			set.Bind(Title).To(vm => vm.Title);
			// The selected quantity is drawn inverted (its text and background colours).
			set.Bind(Title).For(v => v.TextColor).To(vm => vm.TextColor).WithConversion<MvxNativeColorValueConverter>();
			set.Bind(CellRoot).For(v => v.BackgroundColor).To(vm => vm.BackgroundColor).WithConversion<MvxNativeColorValueConverter>();

			set.Apply();
		}

		[Outlet]
		UIView CellRoot { get; set; }

		[Outlet]
		UILabel Title { get; set; }

		void ReleaseDesignerOutlets()
		{
		}
	}
}
