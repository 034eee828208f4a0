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
    /// <summary>
    /// Base for address add and edit screens; it adds a delete button that asks before removing the
    /// listing.
    /// </summary>
    public abstract class BaseAddOrEditAddressViewController<TViewModel, TType> : BaseListViewController<TViewModel> where TViewModel : BaseAddOrEditAddressViewModel<TType> where TType : new()
    {
        protected UIBarButtonItem deleteButton;

        protected BaseAddOrEditAddressViewController()
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
        }

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new ViewModelToSectionHeaderMapping<SideMenuHeaderViewModel, SideMenuSectionHeaderCell>(
                    input: (viewModel, cell) => cell.UpdateDisplay(viewModel.Items[0].DisplayText));
            }
        }

        /// <summary>
        /// Safe to call again: the item is made once, and the custom view is added only if it is
        /// missing.
        /// </summary>
        public void AddDeleteButton()
        {
            if (deleteButton == null)
            {
                deleteButton = new UIBarButtonItem() { Title = AppText.Delete_Text, Enabled = false };

                deleteButton.Clicked += OnDeleteClicked;
            }

            if (deleteButton != null && deleteButton.CustomView == null)
            {
                // Zero height at first; the bar sets the real size.
                var frame = new CoreGraphics.CGRect(0, 0, deleteButton.Width, (nfloat)0);
                var cancelButton = new UIButton(frame) { TranslatesAutoresizingMaskIntoConstraints = false };
                cancelButton.SetTitle(AppText.Delete_Text, UIControlState.Normal);
                cancelButton.SetTitleColor(A.Color.FENRETIAMediumBlue, UIControlState.Normal);
                cancelButton.SetTitleColor(A.Color.FENRETIAMediumBlue, UIControlState.Highlighted);
                // The custom view takes the taps, so both the item and the button route to the
                // same handler.
                cancelButton.TouchUpInside += OnDeleteClicked;
                deleteButton.CustomView = cancelButton;

                // Just made, so the button has no superview yet and these constraints are not
                // added here.
                if (cancelButton.Superview != null)
                {
                    var constraints = new NSLayoutConstraint[]{
                        cancelButton.RightAnchor.ConstraintEqualTo(cancelButton.Superview.RightAnchor),
                        cancelButton.CenterYAnchor.ConstraintEqualTo(cancelButton.Superview.CenterYAnchor)
                    };

                    NSLayoutConstraint.ActivateConstraints(constraints);
                }
            }


            NavigationItem.SetRightBarButtonItem(deleteButton, false);
        }

        private void OnDeleteClicked(object sender, EventArgs e)
        {

            // Deletion only runs after the user picks "Yes".
            DisplayAlertMessage("Confirm Delete", "Are you sure you want to delete this address?", () => DoDelete(), "Yes");

        }

        private void DoDelete()
        {
            // Sends the view model's current listing; the result goes to OperationResult.
            Mediator.Send(new DeleteSavedAddressRequest() { DeleteAddress = DataContext.listing, ResultHandler = OperationResult });
        }
    }
}
