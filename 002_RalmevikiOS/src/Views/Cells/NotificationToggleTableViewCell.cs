/*
 * Settings cell that shows one notification option as a bordered card with a title, a description
 * and a switch. Setup styles the card and labels and turns the switch on without animation.
 * ApplyBindings then sets the switch from Enabled and sends each value change to ToggleCommand.
 */
using System.CodeDom.Compiler;
using Foundation;
using Ralmevik.Core.ViewModels.Settings;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Platforms.Ios.Binding;

namespace Ralmevik.iOS.Views.Cells
{
	[Register("NotificationToggleTableViewCell")]
	public class NotificationToggleTableViewCell : BaseTableViewCell
	{
		static NotificationToggleTableViewCell()
		{
		}

		/// <summary>
		/// Handle constructor that the native runtime uses to create the managed cell under its
		/// registered name.
		/// </summary>
		protected NotificationToggleTableViewCell(System.IntPtr handle) : base(handle)
		{
		}

		protected override void Setup()
		{
			base.Setup();

			DescriptionLabel.Font = FormHelpers.FormParagraphFont;
			DescriptionLabel.TextColor = FormHelpers.FormParagraphColor;

			TitleLabel.Font = FormHelpers.FormTitleFont;
			TitleLabel.TextColor = FormHelpers.FormTitleColor;

			CardView.Layer.CornerRadius = 8;
			CardView.Layer.MasksToBounds = true;
			CardView.Layer.BorderColor = FormHelpers.FormFieldBorderColor;
			// The border is a fixed 2 points here, not FormHelpers.FieldBorderThickness.
			CardView.Layer.BorderWidth = 2;

			// Starts the switch on, with no animation, until the Enabled binding supplies the real
			// state.
			ToggleSwitch.SetState(true, false);

			UpdateConstraints();
			LayoutIfNeeded();
		}

		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<NotificationToggleTableViewCell, NotificationToggleCellViewModel>();
			set.Bind(TitleLabel).To(vm => vm.Title);
			set.Bind(DescriptionLabel).To(vm => vm.Description);
			// Enabled sets the switch position once the view model is applied, overriding the on
			// state from Setup.
			set.Bind(ToggleSwitch).For(v => v.On).To(vm => vm.Enabled);
			// Then the flip is saved: the toggle command hands the row to the screen's callback.
			set.Bind(ToggleSwitch).For(v => v.BindValueChanged()).To(vm => vm.ToggleCommand);

			set.Apply();
		}

		[Outlet]
		private UIView CardView { get; set; }

		[Outlet]
		private UILabel DescriptionLabel { get; set; }

		[Outlet]
		private UILabel TitleLabel { get; set; }

		[Outlet]
		private UISwitch ToggleSwitch { get; set; }

		private void ReleaseDesignerOutlets()
		{
		}
	}
}
