/*
 * Store-pickup step of checkout. It shows a list with a pickup section header, text headers and
 * pickup-person header rows, plus a rounded OK button centred in the view at 80 by 45 points.
 * LoadView creates the button. ApplyBindings hands the button to the view model's
 * DialogCloseCommand and binds its title to AnchorButtonTitle.
 */
using System;
using System.Collections.Generic;
using Foundation;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Cells;
using Ralmevik.iOS.Views.Cells.Checkout;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;
using SingleLabelViewModel = Ralmevik.Core.ViewModels.Cells.TextHeaderCellViewModel;
using SingleLabelTableViewCell = Ralmevik.iOS.Views.Cells.TextHeaderTableViewCell;
using LoginRightCornerButtonTextCellViewModel = Ralmevik.Core.ViewModels.Cells.PickupPersonHeaderCellViewModel;
using LoginRightCornerButtonTextCell = Ralmevik.iOS.Views.Cells.PickupPersonHeaderTableViewCell;

namespace Ralmevik.iOS.Views.Checkout
{
	public partial class StorePickupViewController : BaseListViewController<StorePickupViewModel>
    {
        /// <summary>
        /// Created in LoadView and used by ApplyBindings, so the bindings must be applied after the
        /// view has loaded.
        /// </summary>
        private RoundedCornerButton _anchorButton;

        public StorePickupViewController()
        {
        }

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                // Reads the header view model's first item, so Items needs at least one entry.
                yield return new ViewModelToSectionHeaderMapping<SideMenuHeaderViewModel, SideMenuSectionHeaderCell>(input: (viewModel, cell) => cell.UpdateDisplay(viewModel.Items[0].DisplayText));

                yield return new ViewModelToCellMapping<SingleLabelViewModel, SingleLabelTableViewCell>();

                yield return new ViewModelToCellMapping<LoginRightCornerButtonTextCellViewModel, LoginRightCornerButtonTextCell>();

            }
        }

        public override void LoadView()
        {
            base.LoadView();

            // "OK" is only the starting title; the title binding in ApplyBindings replaces it with
            // the view model's AnchorButtonTitle.
            _anchorButton = new RoundedCornerButton("OK", CheckoutStyle.Color.FENRETIAMediumBlue, CheckoutStyle.Color.FENRETIAMediumBlue, UIColor.White);

            View.AddSubview(_anchorButton);

            // Centres the button on the view; since it is added after the base view is loaded, it
            // sits over the middle of the list.
            var constraints = new NSLayoutConstraint[]{
                _anchorButton.CenterXAnchor.ConstraintEqualTo(View.CenterXAnchor),
                _anchorButton.CenterYAnchor.ConstraintEqualTo(View.CenterYAnchor),
                _anchorButton.HeightAnchor.ConstraintEqualTo((nfloat)45f),
                _anchorButton.WidthAnchor.ConstraintEqualTo((nfloat)80f)
            };

            NSLayoutConstraint.ActivateConstraints(constraints);

        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            DataContext.SetBinding(_anchorButton, DataContext.DialogCloseCommand);

            var set = this.CreateBindingSet<StorePickupViewController, StorePickupViewModel>();
            set.Bind(_anchorButton).For(v => v.BindTitle()).To(vm => vm.AnchorButtonTitle);
            set.Apply();
        }
    }
}
