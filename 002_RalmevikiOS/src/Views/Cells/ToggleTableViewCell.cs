/*
 * Shows a titled UISwitch for a ToggleCellViewModel: the switch position follows Enabled, a value
 * change runs ToggleCommand, and Setup sets the title to a bold 15-point app font.
 */
using Foundation;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.Utilities;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("ToggleTableViewCell")]
	public class ToggleTableViewCell : BaseTableViewCell
	{
		/// <summary>
		/// The switch shows Enabled; flipping it runs ToggleCommand, which hands the row to the
		/// screen's callback.
		/// </summary>
		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<ToggleTableViewCell, ToggleCellViewModel>();
			set.Bind(TitleLabel).To(vm => vm.Title);
			set.Bind(ToggleSwitch).For(v => v.On).To(vm => vm.Enabled);
			// ValueChanged fires after the user has already moved the switch, so the switch shows
			// the new position before ToggleCommand runs; if Enabled then changes, the On binding
			// sets the switch again.
			set.Bind(ToggleSwitch).For(v => v.BindValueChanged()).To(vm => vm.ToggleCommand);
			set.Apply();
		}

		protected override void Setup()
		{
			TitleLabel.Font = Fonts.AppFont(FontType.Bold, 15);
		}

		[Outlet]
		UIKit.UILabel DescriptionLabel { get; set; }

		[Outlet]
		UIKit.UILabel TitleLabel { get; set; }

		[Outlet]
		UIKit.UISwitch ToggleSwitch { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (DescriptionLabel != null) {
				DescriptionLabel.Dispose ();
				DescriptionLabel = null;
			}

			if (TitleLabel != null) {
				TitleLabel.Dispose ();
				TitleLabel = null;
			}

			if (ToggleSwitch != null) {
				ToggleSwitch.Dispose ();
				ToggleSwitch = null;
			}
		}
	}
}
