/*
 * Sign-in screen presented modally inside its own navigation controller. The table shows the
 * password reset prompt, entry, password, stay-signed-in and button rows through the cell
 * mappings. A "New to" label and a Create Account button, bound in ApplyBindings, are placed in a
 * footer view built in ViewDidLoad. The navigation bar is hidden while the screen is up and shown
 * again as it leaves.
 */
using Foundation;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.Constants;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using System.Collections.Generic;
using UIKit;

namespace Ralmevik.iOS.Views
{
    [MvvmCross.Platforms.Ios.Presenters.Attributes.MvxModalPresentation(WrapInNavigationController = true)]
    [Register("LoginViewController")]
    public class LoginViewController : BaseListViewController<LoginViewModel>
    {
        [Outlet]
        RoundedCornerButton CreateAccountButton { get; set; }

        [Outlet]
        UIKit.UITableView LoginTableView { get; set; }

        [Outlet]
        UIKit.UILabel NewToRalmevikLabel { get; set; }

        public override UITableView TableView => LoginTableView;

        /// <summary>
        /// Row view model types the login list can contain, each paired with its cell class.
        /// </summary>
        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new CellMapping<Core.ViewModels.Cells.PasswordResetPromptCellViewModel, Cells.PasswordResetPromptTableViewCell>();
                yield return new CellMapping<Core.ViewModels.Cells.EntryCellViewModel, Cells.EntryTableViewCell>();
                yield return new CellMapping<Core.ViewModels.Cells.PasswordEntryCellViewModel, Cells.PasswordEntryTableViewCell>();
                yield return new CellMapping<Core.ViewModels.Cells.StaySignedInCellViewModel, Cells.StaySignedInTableViewCell>();
                yield return new CellMapping<Core.ViewModels.Cells.ButtonCellViewModel, Cells.ButtonTableViewCell>();
            }
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            // Both header nibs are registered before the bindings apply, so they exist when the
            // table first asks for a header.
            LoginTableView.RegisterNibForHeaderFooterViewReuse(nameof(LoginHeadingAndSubheadingHeader));
            LoginTableView.RegisterNibForHeaderFooterViewReuse(nameof(NewToRalmevikHeader));

            var set = this.CreateBindingSet<LoginViewController, LoginViewModel>();
            set.Bind(NewToRalmevikLabel).To(vm => vm.NewToRalmevikText);
            // Binds the button's "Title" target to the text. The next line binds the button's tap
            // to CreateAccountCommand.
            set.Bind(CreateAccountButton).For("Title").To(vm => vm.CreateAccountButtonText);
            set.Bind(CreateAccountButton).To(vm => vm.CreateAccountCommand);
            // None of the bindings above take effect until Apply runs.
            set.Apply();
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // The base list controller makes the table the whole view, so the "New to" label and the
            // Create Account button are shown below the rows, as the table's footer.
            var footer = new UIView();
            // UIKit's AddSubview takes each outlet out of its current superview, so both controls
            // now live only inside the footer.
            footer.AddSubviews(NewToRalmevikLabel, CreateAccountButton);
            LoginTableView.TableFooterView = footer;
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            // Hides the bar while this screen shows. ViewWillDisappear shows it again, so the next
            // screen pushed on the same navigation controller still has its bar.
            NavigationController.SetNavigationBarViewHidden(true);
        }

        public override void ViewWillDisappear(bool animated)
        {
            base.ViewWillDisappear(animated);
            NavigationController.SetNavigationBarViewHidden(false);
        }

        /// <summary>
        /// Disposes each designer outlet and clears its property. A null outlet is skipped.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (CreateAccountButton != null)
            {
                CreateAccountButton.Dispose();
                CreateAccountButton = null;
            }

            if (LoginTableView != null)
            {
                LoginTableView.Dispose();
                LoginTableView = null;
            }

            if (NewToRalmevikLabel != null)
            {
                NewToRalmevikLabel.Dispose();
                NewToRalmevikLabel = null;
            }
        }
    }
}
