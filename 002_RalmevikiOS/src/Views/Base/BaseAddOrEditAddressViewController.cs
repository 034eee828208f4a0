/*
 * Base for address add/edit screens that puts a Delete item on the navigation bar when the view
 * model says the address can be deleted. ViewWillAppear checks CanDeleteAddress and calls
 * AddDeleteButton. AddDeleteButton builds the bar item once, gives it a custom UIButton and places
 * it on the right. A tap on either reaches OnDeleteClicked, which runs the view model's
 * DeleteCommand. The form's rows get no cell mappings here.
 */
using System;
using System.Collections.Generic;

using UIKit;


using MvvmCross.Binding.BindingContext;

using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.Tools.Helpers;

using Ralmevik.PersistedData.FENRETIAModels;
using Ralmevik.iOS.CustomControls;
using Ralmevik.Core.ViewModels;
using Ralmevik.Resources;
using Ralmevik.iOS.Events.OperationResults;
using Ralmevik.iOS.Events.Requests;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Cells;
using Ralmevik.iOS.Views.Cells.Checkout;

namespace Ralmevik.iOS.Views.Base
{
    public abstract class BaseAddOrEditAddressViewController<TViewModel, TType> : BaseListViewController<TViewModel> where TViewModel : BaseAddOrEditAddressViewModel<TType> where TType : new()
    {
        /// <summary>
        /// Built lazily by AddDeleteButton and kept for the controller's life, so later appearances
        /// reuse the same item and its handlers.
        /// </summary>
        protected UIBarButtonItem deleteButton;

        protected BaseAddOrEditAddressViewController()
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);

            // Only an address being edited can be deleted; set after the base puts its cart item.
            if (ViewModel.CanDeleteAddress)
            {
                AddDeleteButton();
                // The item is created with Enabled false, so it is switched on here each time the
                // screen appears with a deletable address.
                deleteButton.Enabled = true;
            }
        }

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                // The form's rows (entries, toggle, save button) are shown by the cells named
                // after their view models; the form has no section headers.
                yield break;
            }
        }

        public void AddDeleteButton()
        {
            // The null check makes repeated calls from ViewWillAppear reuse one item instead of
            // adding another Clicked handler on each appearance.
            if (deleteButton == null)
            {
                deleteButton = new UIBarButtonItem() { Title = Ralmevik.Core.Tools.Strings.Delete, Enabled = false };

                deleteButton.Clicked += OnDeleteClicked;
            }

            if (deleteButton != null && deleteButton.CustomView == null)
            {
                var frame = new CoreGraphics.CGRect(0, 0, deleteButton.Width, (nfloat)0);
                var cancelButton = new UIButton(frame) { TranslatesAutoresizingMaskIntoConstraints = false };
                cancelButton.SetTitle(Ralmevik.Core.Tools.Strings.Delete, UIControlState.Normal);
                cancelButton.SetTitleColor(Ralmevik.Core.Tools.Constants.Colors.PeacockBlue.ToPlatformColor(), UIControlState.Normal);
                cancelButton.SetTitleColor(Ralmevik.Core.Tools.Constants.Colors.PeacockBlue.ToPlatformColor(), UIControlState.Highlighted);
                // A bar item with a custom view does not raise Clicked for touches on that view,
                // so the button's TouchUpInside carries the tap to the same handler.
                cancelButton.TouchUpInside += OnDeleteClicked;
                deleteButton.CustomView = cancelButton;

                if (cancelButton.Superview != null)
                {
                    var constraints = new NSLayoutConstraint[]{
                        cancelButton.RightAnchor.ConstraintEqualTo(cancelButton.Superview.RightAnchor),
                        cancelButton.CenterYAnchor.ConstraintEqualTo(cancelButton.Superview.CenterYAnchor)
                    };

                    NSLayoutConstraint.ActivateConstraints(constraints);
                }
            }


            // This runs on every call, not only when the item is new, so the item is placed again
            // without animation each time the screen appears.
            NavigationItem.SetRightBarButtonItem(deleteButton, false);
        }

        private void OnDeleteClicked(object sender, EventArgs e)
        {

            // Deletion only runs after the user picks "Yes" (the view model asks).
            DoDelete();

        }

        private void DoDelete()
        {
            // The view model deletes its current address and closes the screen.
            ViewModel.DeleteCommand.Execute();
        }
    }
}
