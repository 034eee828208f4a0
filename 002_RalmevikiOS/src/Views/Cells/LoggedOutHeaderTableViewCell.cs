/*
 * Binds a header cell's two labels and two rounded buttons to a LoggedOutHeaderCellViewModel. The
 * labels and button titles take text from view model strings, and taps go to its sign-in and
 * create-account commands. Setup adds no styling.
 */
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("LoggedOutHeaderTableViewCell")]
	public class LoggedOutHeaderTableViewCell : BaseTableViewCell
	{
        /// <summary>
        /// An empty override: this cell adds no styling of its own in Setup.
        /// </summary>
        protected override void Setup()
        {

        }
        protected override void ApplyBindings()
		{
            var set = this.CreateBindingSet<LoggedOutHeaderTableViewCell, LoggedOutHeaderCellViewModel>();
            set.Bind(HeaderLabel).To(vm => vm.HeaderText);
            set.Bind(Subheader).To(vm => vm.SubheaderText);
            // Each button needs two bindings: BindTitle sets its visible text, and
            // BindTouchUpInside runs the bound command when the button is tapped.
            set.Bind(SignInButton).For(v => v.BindTitle()).To(vm => vm.LoginButtonText);
            set.Bind(SignInButton).For(v => v.BindTouchUpInside()).To(vm => vm.SignInCommand);
            set.Bind(CreateAccountButton).For(v => v.BindTitle()).To(vm => vm.CreateAccountButtonText);
            set.Bind(CreateAccountButton).For(v => v.BindTouchUpInside()).To(vm => vm.CreateAccountCommand);
            set.Apply();
        }

		[Outlet]
		private RoundedCornerButton CreateAccountButton { get; set; }

		[Outlet]
		private UILabel HeaderLabel { get; set; }

		[Outlet]
		private RoundedCornerButton SignInButton { get; set; }

		[Outlet]
		private UILabel Subheader { get; set; }

		/// <summary>
		/// Disposes and clears the four outlets. Each is null-checked, so a second call does
		/// nothing.
		/// </summary>
		private void ReleaseDesignerOutlets()
		{
			if (CreateAccountButton != null)
			{
				CreateAccountButton.Dispose();
				CreateAccountButton = null;
			}

			if (HeaderLabel != null)
			{
				HeaderLabel.Dispose();
				HeaderLabel = null;
			}

			if (SignInButton != null)
			{
				SignInButton.Dispose();
				SignInButton = null;
			}

			if (Subheader != null)
			{
				Subheader.Dispose();
				Subheader = null;
			}
		}
	}
}
