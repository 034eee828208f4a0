/*
 * Shows a modal dialog for a subscription action. Its outlets from the layout are a title, a
 * description, a cancellation message, action and cancel buttons, and a reason table with a height
 * constraint. Bindings fill the labels and button titles and wire the buttons to the view model's
 * action and cancel commands. They also drive ActionTableViewVisibility from the reason-view flag,
 * which toggles the height constraint, scrolls the table to its last row and lays out the dialog
 * again.
 */
using Foundation;
using Ralmevik.Core.Constants;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.DTO.Models;
using Ralmevik.DTO.Responses;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Presenters.PresentationAttributes;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Views.Account
{
    [MvxModalDialogPresentation]
    [Register("SubscriptionActionViewController")]
    public class SubscriptionActionViewController : BaseListViewController<BaseSubscriptionActionViewModel>
    {
        string? Email;
        /// <summary>
        /// Backing value of ActionTableViewVisibility. It is stored even when the outlets are not
        /// connected, so the getter reports the last value the binding set.
        /// </summary>
        bool _actionTableViewVisibility;

        #region Outlets

        [Outlet]
        private RoundedCornerButton ActionButton { get; set; }

        [Outlet]
        private UITableView ActionTableView { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint ActionTableViewHeightConstraint { get; set; }
        
        [Outlet]
        private RoundedCornerButton CancelButton { get; set; }

        [Outlet]
        private UILabel CancellationMsgLabel { get; set; }

        [Outlet]
        private UILabel DescriptionLabel { get; set; }

        [Outlet]
        private UIView DialogRootView { get; set; }

        [Outlet]
        private UILabel TitleLabel { get; set; }

        /// <summary>
        /// Disposes each connected outlet and clears its property. The null check before each one
        /// means unconnected outlets are skipped, and a second call does nothing.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (ActionButton != null)
            {
                ActionButton.Dispose();
                ActionButton = null;
            }

            if (ActionTableView != null)
            {
                ActionTableView.Dispose();
                ActionTableView = null;
            }

            if (ActionTableViewHeightConstraint != null)
            {
                ActionTableViewHeightConstraint.Dispose();
                ActionTableViewHeightConstraint = null;
            }

            if (CancelButton != null)
            {
                CancelButton.Dispose();
                CancelButton = null;
            }

            if (CancellationMsgLabel != null)
            {
                CancellationMsgLabel.Dispose();
                CancellationMsgLabel = null;
            }            

            if (DescriptionLabel != null)
            {
                DescriptionLabel.Dispose();
                DescriptionLabel = null;
            }

            if (DialogRootView != null)
            {
                DialogRootView.Dispose();
                DialogRootView = null;
            }
            

            if (TitleLabel != null)
            {
                TitleLabel.Dispose();
                TitleLabel = null;
            }
        }

        #endregion
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Makes sure the action button accepts touches once the view has loaded.
            ActionButton.UserInteractionEnabled = true;
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<SubscriptionActionViewController, BaseSubscriptionActionViewModel>();

            set.Bind(TitleLabel).For(v => v.Text).To(vm => vm.Title);
            set.Bind(DescriptionLabel).For(v => v.Text).To(vm => vm.Description);
            set.Bind(CancellationMsgLabel).For(v => v.Text).To(vm => vm.CancellationMsgTitle);
            // Buttons have no Text property, so the action and cancel titles bind through the
            // BindTitle target.
            set.Bind(ActionButton).For(v => v.BindTitle()).To(vm => vm.ActionTitle);
            set.Bind(CancelButton).For(v => v.BindTitle()).To(vm => vm.CancelTitle);
            set.Bind(ActionButton).To(vm => vm.ActionCommand);
            set.Bind(CancelButton).To(vm => vm.CancelCommand);
            // Binding the controller itself means each change of the reason-view flag runs the
            // ActionTableViewVisibility setter below.
            set.Bind(this).For(v => v.ActionTableViewVisibility).To(vm => vm.ReasonViewVisibility);

            set.Apply();
        }

        public bool ActionTableViewVisibility
        {
            get => _actionTableViewVisibility;
            set
            {
                _actionTableViewVisibility = value;

                // Both the table and its height constraint must be connected. If the binding fires
                // before they are, only the stored value changes.
                if (ActionTableViewHeightConstraint != null && ActionTableView != null)
                {
                    // Ties the height constraint to the flag: true turns it on and false turns it
                    // off.
                    ActionTableViewHeightConstraint.Active = _actionTableViewVisibility;
                    // With no data source or no rows, count becomes -1, and scrolling is
                    // skipped.
                    var count = (ActionTableView.DataSource?.RowsInSection(ActionTableView, 0) ?? 0) - 1;

                    // With three rows the count is 2, so the table scrolls without animation until
                    // row 2, the last row, sits at the bottom.
                    if (count >= 0)
                        ActionTableView.ScrollToRow(NSIndexPath.FromRowSection(count, 0), UITableViewScrollPosition.Bottom, false);

                    if (DialogRootView != null)
                    {
                        // Laying out the dialog root at once applies the changed constraint now
                        // rather than on the next layout pass.
                        DialogRootView.LayoutIfNeeded();
                    }
                }
            }
        }

        public override void TouchesEnded(NSSet touches, UIEvent evt)
        {
            // Only passes the touches on to the base.
            base.TouchesEnded(touches, evt);
        }
    }
}
