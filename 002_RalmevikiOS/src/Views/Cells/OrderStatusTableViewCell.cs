/*
 * Table cell showing an order's status as three lines of text bound to OrderStatusCellViewModel. A
 * tappable label and two buttons run the view model's details, directions and call-store commands.
 * ApplyBindings makes all these connections and leaves CollectionView, StoreStackView and MainView
 * unbound. ReleaseDesignerOutlets disposes each outlet and clears it.
 */
using Foundation;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using UIKit;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Platforms.Ios.Binding;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Store order status cell, with call-store and directions actions bound to an
    /// OrderStatusCellViewModel.
    /// </summary>
    [Foundation.Register("OrderStatusTableViewCell")]
    public class OrderStatusTableViewCell : BaseTableViewCell
    {
        [Outlet]
        RoundedCornerButton CallStoreButton { get; set; }

        [Outlet]
        DynamicHeightCategoriesCollectionView CollectionView { get; set; }

        [Outlet]
        UILabel FirstLineLabel { get; set; }

        [Outlet]
        RoundedCornerButton GetDirectionsButton { get; set; }

        [Outlet]
        UIStackView MainView { get; set; }

        [Outlet]
        UILabel SecondLineLabel { get; set; }

        [Outlet]
        UIStackView StoreStackView { get; set; }

        [Outlet]
        UILabel ThirdLineLabel { get; set; }

        [Outlet]
        UILabel ViewDetailsButton { get; set; }

        /// <summary>
        /// Each label's Text follows the view-model string of the same name.
        /// </summary>
        protected override void ApplyBindings()
        {
            FirstLineLabel.Bind(nameof(FirstLineLabel.Text), nameof(OrderStatusCellViewModel.FirstLineLabel));
            SecondLineLabel.Bind(nameof(SecondLineLabel.Text), nameof(OrderStatusCellViewModel.SecondLineLabel));
            ThirdLineLabel.Bind(nameof(ThirdLineLabel.Text), nameof(OrderStatusCellViewModel.ThirdLineLabel));
            // ViewDetailsButton is a UILabel; a tap on it opens the details.
            ViewDetailsButton.Bind(ViewDetailsButton.BindTap(), nameof(OrderStatusCellViewModel.ViewDetailsCommand));
            // TouchUpInside is bound as an event, so each completed tap runs the command.
            GetDirectionsButton.Bind(nameof(GetDirectionsButton.TouchUpInside), nameof(OrderStatusCellViewModel.GetDirectionCommand));
            CallStoreButton.Bind(nameof(CallStoreButton.TouchUpInside), nameof(OrderStatusCellViewModel.CallStoreCommand));
        }

        protected override void Setup()
        {
        }

        /// <summary>
        /// Disposes and nulls every outlet, skipping those still null.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (CallStoreButton != null)
            {
                CallStoreButton.Dispose();
                CallStoreButton = null;
            }

            if (CollectionView != null)
            {
                CollectionView.Dispose();
                CollectionView = null;
            }

            if (FirstLineLabel != null)
            {
                FirstLineLabel.Dispose();
                FirstLineLabel = null;
            }

            if (GetDirectionsButton != null)
            {
                GetDirectionsButton.Dispose();
                GetDirectionsButton = null;
            }

            if (MainView != null)
            {
                MainView.Dispose();
                MainView = null;
            }

            if (SecondLineLabel != null)
            {
                SecondLineLabel.Dispose();
                SecondLineLabel = null;
            }

            if (StoreStackView != null)
            {
                StoreStackView.Dispose();
                StoreStackView = null;
            }

            if (ThirdLineLabel != null)
            {
                ThirdLineLabel.Dispose();
                ThirdLineLabel = null;
            }

            if (ViewDetailsButton != null)
            {
                ViewDetailsButton.Dispose();
                ViewDetailsButton = null;
            }
        }
    }
}
