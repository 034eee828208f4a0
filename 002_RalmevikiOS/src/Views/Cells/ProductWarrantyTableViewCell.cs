/*
 * Draws one protection plan option: its price, a radio mark and a join button. A tap anywhere on
 * the bottom container selects the option.
 */
using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Plugin.Color.Platforms.Ios;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	[Register("ProductWarrantyTableViewCell")]
	public class ProductWarrantyTableViewCell : BaseTableViewCell
	{
		protected override void Setup()
		{
			base.Setup();
			BackgroundColor = UIColor.White;

			// The radio image ignores touches, so it never takes a tap for itself.
			RadioImage.TintColor = Ralmevik.Core.Tools.Constants.Colors.Azure.ToNativeColor();
			RadioImage.UserInteractionEnabled = false;
		}

		protected override void ApplyBindings()
		{
			SelectionStyle = UITableViewCellSelectionStyle.None;
			var set = this.CreateBindingSet<ProductWarrantyTableViewCell, ProductWarrantyCellViewModel>();
			set.Bind(BottomContainer).For(view => view.BindTap()).To(vm => vm.SelectCommand);
			// Only the first item of the PriceText tuple is shown.
			set.Bind(PriceLabel).To(vm => vm.PriceText.Item1);
			// The radio mark is hidden while IsNothingSelected is true.
			set.Bind(RadioImage)
			.For(b => b.BindHidden())
			.To(vm => vm.IsNothingSelected);
			set.Bind(JoinButton).For(v => v.BindTouchUpInside()).To(vm => vm.LoginCommand);
			set.Apply();
		}

		[Outlet]
		UIView BottomContainer { get; set; }

		[Outlet]
		UIButton JoinButton { get; set; }

		[Outlet]
		UILabel PriceLabel { get; set; }

		[Outlet]
		UIImageView RadioImage { get; set; }

		[Outlet]
		UILabel SecondaryLabel { get; set; }

		void ReleaseDesignerOutlets()
		{
		}
	}
}
