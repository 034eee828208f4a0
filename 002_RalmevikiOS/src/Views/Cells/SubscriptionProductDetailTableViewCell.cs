/*
 * Shows a subscribed product: its detail text, delivery frequency text and an image set from the
 * view model's ProductImage value.
 */
using Foundation;
using UIKit;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.Orders;
using Ralmevik.iOS.CustomControls;
using Ralmevik.Models;
using Ralmevik.iOS.CustomViews;
using MvvmCross.Binding.iOS.Views;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Subscriptions;

namespace Ralmevik.iOS.Views.Cells
{
    public partial class SubscriptionProductDetailTableViewCell : View.Base.BaseTableViewCell
    {
        /// <summary>
        /// Only forwards to base.Setup; the cell adds no setup of its own.
        /// </summary>
        protected override void Setup()
        {
            base.Setup();
        }

        /// <summary>
        /// Expression-bodied, so each use creates a fresh CellBinder tied to this cell.
        /// </summary>
        CellBinder world => new CellBinder(this);

        protected override void ApplyBindings()
        {
            world.Bind(ProductDetailLabel, "Text", nameof(SubscriptionProductDetailCellViewModel.ProductDetail));
            world.Bind(FrequencyLabel, "Text", nameof(SubscriptionProductDetailCellViewModel.FrequencyText));
            world.Bind(ProductImage, "ImageUrl", nameof(SubscriptionProductDetailCellViewModel.ProductImage));
        }
    }
}
