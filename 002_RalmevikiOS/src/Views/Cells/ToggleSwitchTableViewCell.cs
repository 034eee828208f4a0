using Foundation;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.ViewModels;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("ToggleSwitchTableViewCell")]
	public class ToggleSwitchTableViewCell : BaseTableViewCell
	{
		protected override void Setup()
		{
		}

		/// <summary>
		/// Taps go to the Root view rather than to the switch, so OnClick decides the new state.
		/// </summary>
		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<ToggleSwitchTableViewCell, ToggleSwitchTemplateModel>();
			set.Bind(DescriptionLabel).To(vm => vm.DescriptionText);
			// On only mirrors IsSelected; if OnClick does not change it, the switch keeps its old
			// position.
			set.Bind(ToggleSwitch).For(v => v.On).To(vm => vm.IsSelected);
			set.Bind(Root.TapGestureEvent()).To(vm => vm.OnClick);
			// The accessibility identifier comes from Label, not from the shown DescriptionText.
			set.Bind(Root).For(v => v.BindAccessibilityId()).To(vm => vm.Label);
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
