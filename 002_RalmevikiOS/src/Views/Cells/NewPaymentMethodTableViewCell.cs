/*
 * Cell for entering a new payment method. It styles a security-code field and its error label, and
 * binds both to the value and error message of _securityCode on the view model. A save-card
 * checkbox image follows SaveCardChecked, taps anywhere on the checkbox row go to
 * ItemTappedCommand, and ListItems feeds a nested table view.
 */
using System.CodeDom.Compiler;

using Foundation;
using Ralmevik.Core.Constants.Monitoring;
using Ralmevik.Core.Logging.Serilog;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.Views.Base;
using Ralmevik.iOS.Base;
using Ralmevik.iOS.Monitoring.Diagnostics;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;
using Ralmevik.DTO.Cart;


namespace Ralmevik.iOS.Views.Cells
{
	[Register("NewPaymentMethodTableViewCell")]
	public class NewPaymentMethodTableViewCell : BaseTableViewCell
	{
		static NewPaymentMethodTableViewCell()
		{
		}

		protected override void Setup()
		{
			base.Setup();

			// The field's input design is built from a FormConfig labelled Security.
			SecurityCodeEntry.FormInputDesign(new FormConfig(FormLabel.Security));
			SecurityCodeErrorMessage.ApplyFormErrorDesign();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<NewPaymentMethodTableViewCell, NewPaymentMethodCellViewModel>();

			// The entry text and the error label read the same _securityCode object, so a value
			// and its error message always come from one place.
			set.Bind(SecurityCodeEntry).To(vm => vm._securityCode.Value);
			set.Bind(SecurityCodeErrorMessage).To(vm => vm._securityCode.ErrorMessage);

			// Checked state lives only in the image: true shows IconFormCheckboxBlueChecked and
			// false shows IconFormCheckboxblue.
			set.Bind(CheckBoxButton)
				.For(v => v.Image)
				.To(vm => vm.SaveCardChecked)
				.WithConversion(new FunctionValueConverter<bool, UIImage>((onOff) => onOff == true ? AppImages.IconFormCheckboxBlueChecked : AppImages.IconFormCheckboxblue));

			// The tap is bound on the whole stack view, so a tap anywhere in the row runs
			// ItemTappedCommand; the image changes only when SaveCardChecked changes.
			set.Bind(CheckboxStackView)
				.For(v => v.BindTap())
				.To(vm => vm.ItemTappedCommand);

			// ListItems goes straight into the nested table view's ItemsSource, with no source
			// created in this cell.
			set.Bind(TableView).For(v => v.ItemsSource).To(vm => vm.ListItems);

			set.Apply();
		}

		[Outlet]
		private UIImageView CheckBoxButton { get; set; }

		[Outlet]
		private UIStackView CheckboxStackView { get; set; }

		[Outlet]
		private FormatTextField SecurityCodeEntry { get; set; }

		[Outlet]
		private UILabel SecurityCodeErrorMessage { get; set; }

		[Outlet]
		private DynamicHeightTableView TableView { get; set; }

		private void ReleaseDesignerOutlets()
		{
		}
	}
}
