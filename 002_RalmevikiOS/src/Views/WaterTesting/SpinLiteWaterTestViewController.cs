/*
 * Full-screen modal water test screen. Table rows come from the cell mappings. A rounded anchor
 * button pinned near the bottom left runs AnchorButtonCommand, and the close button outlet runs
 * CloseCommand. ApplyBindings gives the table a 48-point bottom inset, matching the button's
 * height.
 */
using CoreGraphics;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.iOS.Views.Cells;
using Ralmevik.iOS.Constants;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using System;
using System.Collections.Generic;
using UIKit;

namespace Ralmevik.iOS.Views.WaterTesting
{
    [MvvmCross.Platforms.Ios.Presenters.Attributes.MvxModalPresentation(ModalPresentationStyle = UIModalPresentationStyle.FullScreen, WrapInNavigationController = true)]
    public partial class SpinLiteWaterTestViewController : BaseListViewController<SpinLiteWaterTestViewModel>
    {
        /// <summary>
        /// Bottom action button. LoadView builds it and adds it to the view.
        /// </summary>
        private RoundedCornerButton _anchorButton;
        public SpinLiteWaterTestViewController()
        {
        }

        /// <summary>
        /// Pairs each row view model type with its cell. Repeated pairs name the same cell class.
        /// </summary>
        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new CellMapping<DropDownCellViewModel, DropDownTableViewCell>();
                yield return new CellMapping<WaterLinkConnectionStatusCellViewModel, WaterLinkConnectionStatusTableViewCell>();
                yield return new CellMapping<TreatmentDetailCellViewModel, TreatmentDetailTableViewCell>();
                yield return new CellMapping<TreatmentDetailCellViewModel, TreatmentDetailTableViewCell>();
                yield return new CellMapping<TreatmentDetailCellViewModel, TreatmentDetailTableViewCell>();
                yield return new CellMapping<PlainTextCellViewModel, PlainTextTableViewCell>();
                yield return new CellMapping<PlainTextCellViewModel, PlainTextTableViewCell>();
                yield return new CellMapping<TextHeaderCellViewModel, TextHeaderTableViewCell>();
                yield return new CellMapping<PlainTextCellViewModel, PlainTextTableViewCell>();
                yield return new CellMapping<ProductCellViewModel, ProductTableViewCell>();
                yield return new CellMapping<ButtonCellViewModel, ButtonTableViewCell>();
                yield return new CellMapping<TextHeaderCellViewModel, TextHeaderTableViewCell>();
                yield return new CellMapping<TreatmentDetailCellViewModel, TreatmentDetailTableViewCell>();
                yield return new CellMapping<MessageCellViewModel, MessageTableViewCell>();
                yield return new CellMapping<TextHeaderCellViewModel, TextHeaderTableViewCell>();                
            }
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // Tapping the close button runs CloseCommand through CancelButton_TouchUpInside.
            closeAndReturnUserData.TouchUpInside += CancelButton_TouchUpInside;
        }

        public override void LoadView()
        {
            base.LoadView();

            // Radius 8 and 16-point content padding. The button stays hidden while it is
            // configured and is shown at the end of LoadView.
            _anchorButton = new RoundedCornerButton
            {
                RoundRadius = 8,
                ContentEdgeInsets = new UIEdgeInsets(top: 16, left: 16, bottom: 16, right: 16),
                Hidden = true,
            };

            // Theme colours: the 300 and 400 vibrant shades fill the normal and pressed states,
            // and the 600 and 200 neutral shades colour the title.
            var backgroundColor = ThemeController.ThemeColor(AforeColors.VibrantColor300);
            var highlightedBackgroundColor = ThemeController.ThemeColor(AforeColors.VibrantColor400);
            var textColor = ThemeController.ThemeColor(AforeColors.NeutralColor600);
            var highlightedTextColor = ThemeController.ThemeColor(AforeColors.NeutralColor200);

            _anchorButton.SetBackgroundColor(backgroundColor, forState: UIControlState.Normal);
            _anchorButton.SetBackgroundColor(highlightedBackgroundColor, forState: UIControlState.Highlighted);

            _anchorButton.SetTitleColor(textColor, forState: UIControlState.Normal);
            _anchorButton.SetTitleColor(highlightedTextColor, forState: UIControlState.Highlighted);

            // ViewModel may still be null here. Then the comparison with true is false and no tick
            // image is set.
            _anchorButton.SetImage(ViewModel?.ArchiveSelectedProductShow == true ? UIImage.FromBundle(AforeImages.TickIcon) : null, forState: UIControlState.Normal);
            _anchorButton.TintColor = textColor;

            // Each state's border uses that state's fill colour, so the border blends into the
            // background.
            _anchorButton.SetBorder(1.0f, backgroundColor);
            _anchorButton.SetBorder(1.0f, highlightedBackgroundColor, forState: UIControlState.Highlighted);

            _anchorButton.TranslatesAutoresizingMaskIntoConstraints = false;

            // Every tap runs AnchorButtonCommand. The button is never disabled here.
            _anchorButton.TouchUpInside += (sender, args) =>
            {
                ViewModel.AnchorButtonCommand.Execute();
            };

            View.AddSubview(_anchorButton);
            // Left 16, bottom 16, height 48. NaN is passed for top, right and width.
            _anchorButton.StretchLayout(parentView: View, left: 16, top: Double.NaN, right: Double.NaN, bottom: 16, width: Double.NaN, height: 48);
            _anchorButton.Hidden = false;
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            // A 48-point bottom inset, equal to the button's height.
            TableView.ContentInset = new UIEdgeInsets(0, 0, 48, 0);
        }

        private void CancelButton_TouchUpInside(object sender, EventArgs e)
        {
            // Closes through the view model's command.
            ViewModel.CloseCommand.Execute();               
        }
    }
}
