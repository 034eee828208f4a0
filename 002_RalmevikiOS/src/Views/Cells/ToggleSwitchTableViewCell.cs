using Foundation;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.ViewModels;
using MvvmCross.Binding.BindingContext;
using UIKit;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Platforms.Ios.Binding;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("ToggleSwitchTableViewCell")]
	public class ToggleSwitchTableViewCell : BaseTableViewCell
	{
		protected override void Setup()
		{
		}

		/// <summary>
		/// Taps go to the Root view rather than to the switch, so ToggleCommand decides the new state.
		/// </summary>
		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<ToggleSwitchTableViewCell, ToggleSwitchCellViewModel>();
			set.Bind(DescriptionLabel).To(vm => vm.Description);
			// On only mirrors Enabled; if ToggleCommand does not change it, the switch keeps its old
			// position.
			set.Bind(ToggleSwitch).For(v => v.On).To(vm => vm.Enabled);
			set.Bind(Root).For(v => v.BindTap()).To(vm => vm.ToggleCommand);
			// The accessibility identifier is the shown Description.
			set.Bind(Root).For(v => v.BindAccessibilityId()).To(vm => vm.Description);
			set.Apply();
		}

		[Outlet]
		UIKit.UILabel DescriptionLabel { get; set; }

		[Outlet]
		UIKit.UIView Root { get; set; }

		[Outlet]
		UIKit.UISwitch ToggleSwitch { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (DescriptionLabel != null) {
				DescriptionLabel.Dispose ();
				DescriptionLabel = null;
			}

			if (Root != null) {
				Root.Dispose ();
				Root = null;
			}

			if (ToggleSwitch != null) {
				ToggleSwitch.Dispose ();
				ToggleSwitch = null;
			}
		}
	}
}
