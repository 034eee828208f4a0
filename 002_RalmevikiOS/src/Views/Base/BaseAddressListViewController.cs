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

namespace Ralmevik.iOS.Views.Base
{
    /// <summary>
    /// Base for address list dialogs with a centred Done button and a loader row that can be shown
    /// or hidden.
    /// </summary>
    public abstract class BaseAddressListViewController<TViewModel> : BaseListViewController<TViewModel> where TViewModel : BaseListViewModel
    {
        protected UIButton _anchorButton;
        protected UIView _anchorView;

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new ViewModelToSectionHeaderMapping<SideMenuHeaderViewModel, SideMenuSectionHeaderCell>(
                        input: (viewModel, cell) => cell.UpdateDisplay(viewModel.Items[0].DisplayText));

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

            _anchorButton = new RoundedCornerButton(AppText.Done_Text, A.Color.FENRETIAMediumBlue, A.Color.FENRETIAMediumBlue, UIColor.White);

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
            DataContext.SetBinding(_anchorButton, DataContext.DialogCloseCommand);

            // Each message adds new height and width constraints without removing the old ones.
            Subscriber.Subscribe<LoaderCellVisibilityMessage>(message =>
            {
                _anchorView.TranslatesAutoresizingMaskIntoConstraints = false;
                // A visible loader gives a height of 120 points; a hidden one gives 0.
                _anchorView.HeightAnchor.ConstraintEqualTo(message.Visible ? (nfloat)120 : 0).Active = true;
                _anchorView.WidthAnchor.ConstraintEqualTo(View.Bounds.GetWidthInPercent(1f)).Active = true;
            });

            // The empty handler means the back navigation result is ignored.
            Subscriber.Subscribe<GoBackMessage>(message => Mediator.Send(new BackNavigationRequest { ResultHandler = x => { } }));
        }
    }
}
