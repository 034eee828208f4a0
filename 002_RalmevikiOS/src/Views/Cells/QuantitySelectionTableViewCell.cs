/*
 * Shows a quantity with minus, plus and info buttons, each of which runs its own view model
 * command. The minus and plus buttons are shown only while the quantity can go down or up, through
 * the converter named "Visibility".
 */
using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	[Register("QuantitySelectionTableViewCell")]
	public class QuantitySelectionTableViewCell : BaseTableViewCell
	{
		protected override void Setup()
		{
			base.Setup();
			SelectionStyle = UITableViewCellSelectionStyle.None;
		}

		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<QuantitySelectionTableViewCell, QuantitySelectionCellViewModel>();
			set.Bind(Qty).To(vm => vm.Qty);
			set.Bind(MinusBtn).For(v => v.BindVisibility()).To(vm => vm.CanReduceQuantity).WithConversion("Visibility");
			set.Bind(MinusBtn).To(vm => vm.ReduceQuantityCommand).For(btn => btn.BindTouchUpInside());
			set.Bind(PlusBtn).For(v => v.BindVisibility()).To(vm => vm.CanIncreaseQuantity).WithConversion("Visibility");
			set.Bind(PlusBtn).To(vm => vm.IncreaseQuantityCommand).For(btn => btn.BindTouchUpInside());
			set.Bind(InfoButton).To(vm => vm.InfoCommand).For(btn => btn.BindTouchUpInside());
			// The info icon shares CanIncreaseQuantity with the plus button, so the two appear and
			// disappear together; the info button itself has no visibility binding.
			set.Bind(InfoIcon).For(v => v.BindVisibility()).To(vm => vm.CanIncreaseQuantity).WithConversion("Visibility");

			set.Apply();
		}

		[Outlet]
		UIButton InfoButton { get; set; }

		[Outlet]
		UIImageView InfoIcon { get; set; }

		[Outlet]
		UIButton MinusBtn { get; set; }

		[Outlet]
		UIButton PlusBtn { get; set; }

		[Outlet]
		UILabel Qty { get; set; }

		void ReleaseDesignerOutlets()
		{
		}
	}
}
