/*
 * Table cell for the pool devices section. Setup styles the title label and the add-device button,
 * clears the collection view background, reloads the collection source and sets the background
 * image. ApplyBindings wires the button to AddNewDeviceCommand on MyPoolDevicesCellViewModel.
 */
using System.CodeDom.Compiler;

using Acr.UserDialogs;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.Extensions;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	[Register("MyPoolDevicesTableViewCell")]
	public class MyPoolDevicesTableViewCell : BaseTableViewCell
	{
		static MyPoolDevicesTableViewCell()
		{
		}

		protected override void Setup()
		{
			base.Setup();
			MyDevicesText.Font = FormHelpers.FormTitleFont;
			MyDevicesText.TintColor = FormHelpers.FormTitleColor;
			MyDevicesText.TextColor = FormHelpers.FormTitleColor;

			AddNewDeviceButton.ApplyAppThemeTranslucentButtonStyle();
			AddNewDeviceButton.Layer.CornerRadius = 16;
			// MasksToBounds clips the themed button's background to the 16-point radius set just
			// above.
			AddNewDeviceButton.Layer.MasksToBounds = true;
			CollectionView.BackgroundColor = UIColor.Clear;
			UpdateConstraints();
			LayoutIfNeeded();
			// ReloadCollectionViewSource and SetBackgroundImage come from the base cell. The order
			// of layout, then reload, then background matches the other list cells here.
			ReloadCollectionViewSource();

			SetBackgroundImage();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<MyPoolDevicesTableViewCell, Ralmevik.Core.ViewModels.Cells.MyPoolDevicesCellViewModel>();
			// Binding a UIButton to a command runs AddNewDeviceCommand on each tap, and MvvmCross
			// also follows the command's CanExecute to enable or disable the button.
			set.Bind(AddNewDeviceButton).To(vm => vm.AddNewDeviceCommand);

			set.Apply();
		}

		[Outlet]
		private UIButton AddNewDeviceButton { get; set; }

		[Outlet]
		private UICollectionView CollectionView { get; set; }

		[Outlet]
		private UIView Container { get; set; }

		[Outlet]
		private UILabel MyDevicesText { get; set; }

		private void ReleaseDesignerOutlets()
		{
		}
	}
}
