using UIKit;
using Ralmevik.Resources;
using Ralmevik.Core.ViewModels;
using System.Collections.Generic;
using Ralmevik.iOS.CustomControls;
using Ralmevik.Core.Events.Messages;
using Ralmevik.Events.Messages.Account;
using Ralmevik.iOS.Events.Requests;
using CoreGraphics;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Tools.Helpers.Extensions;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Cells;
using Ralmevik.iOS.Views.Cells.Checkout;
using Ralmevik.Events.Messages.Misc;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Binding.BindingContext;
using Ralmevik.iOS.Converters;
// The address book's rows under their names in Core and the cells that show them: a header, an
// entry, an address with its edit button, and the loader at the end of a page.
using SingleLabelViewModel = Ralmevik.Core.ViewModels.Cells.TextHeaderCellViewModel;
using SingleLabelTableViewCell = Ralmevik.iOS.Views.Cells.TextHeaderTableViewCell;
using LeftLabelRightEntryCellViewModel = Ralmevik.Core.ViewModels.Cells.EntryCellViewModel;
using LeftLabelRightEntryTableViewCell = Ralmevik.iOS.Views.Cells.EntryTableViewCell;
using LeftLabelRightButtonCellViewModel = Ralmevik.Core.ViewModels.Cells.AddressCellViewModel;
using LeftLabelRightButtonCell = Ralmevik.iOS.Views.Cells.AddressTableViewCell;
using CartLoaderCellViewModel = Ralmevik.Core.ViewModels.Cells.LoadMoreCellViewModel;
using CartLoaderTableViewCell = Ralmevik.iOS.Views.Cells.LoadMoreTableViewCell;

namespace Ralmevik.iOS.Views.Base
{
    /// <summary>
    /// Base for address lists with a centred add button that hides while the list is empty.
    /// </summary>
    public abstract class BaseAddressListViewController<TViewModel> : BaseListViewController<TViewModel> where TViewModel : BaseListViewModel
    {
        protected UIButton _anchorButton;
        protected UIView _anchorView;

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                // The empty-state and error cells are shown by the cells named after their view
                // models.
                yield return new ViewModelToCellMapping<AddressCellViewModel, AddressTableViewCell>();

                yield return new ViewModelToCellMapping<SingleLabelViewModel, SingleLabelTableViewCell>();

                yield return new ViewModelToCellMapping<LeftLabelRightEntryCellViewModel, LeftLabelRightEntryTableViewCell>();

                yield return new ViewModelToCellMapping<LeftLabelRightButtonCellViewModel, LeftLabelRightButtonCell>();

                yield return new ViewModelToCellMapping<CartLoaderCellViewModel, CartLoaderTableViewCell>();
            }
        }

        protected BaseAddressListViewController() { }

        public override void LoadView()
        {
            base.LoadView();

            _anchorButton = new RoundedCornerButton();

            View.AddSubview(_anchorButton);

            var constraints = new NSLayoutConstraint[]{
                _anchorButton.CenterXAnchor.ConstraintEqualTo(View.CenterXAnchor),
                _anchorButton.CenterYAnchor.ConstraintEqualTo(View.CenterYAnchor),
                _anchorButton.HeightAnchor.ConstraintEqualTo((nfloat)45f),
                _anchorButton.WidthAnchor.ConstraintEqualTo((nfloat)80f)
            };

            NSLayoutConstraint.ActivateConstraints(constraints);
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            // The add-address button: its title and command come from the view model, and it
            // hides while the book is empty (the empty-state cell has its own button).
            var set = this.CreateBindingSet<BaseAddressListViewController<TViewModel>, TViewModel>();
            set.Bind(_anchorButton).For("Title").To("AnchorButtonTitle");
            set.Bind(_anchorButton).To("AnchorButtonCommand");
            set.Bind(_anchorButton).For(v => v.Hidden).To("AnchorViewVisible").WithConversion(new Ralmevik.iOS.Views.Cells.InvertedBoolConverter());
            set.Apply();
        }
    }
}
