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
			set.Bind(Title).To(vm => vm.Quantity);
			// The "BackgroundColor" converter turns IsSelected into the row's background color.
			set.Bind(CellRoot).To(vm => vm.BackgroundColor).WithConversion("BackgroundColor");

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
