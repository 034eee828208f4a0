/*
 * Collection view item, though derived from BaseCollectionViewCell, used by the checkout order
 * summary row. CheckoutOrderSummaryTableViewCell registers its nib in each of its collection
 * views. It holds outlets for a product image, a name and a see-all group, binds nothing, and sets
 * up its layer for a shadow in code.
 */
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Views.Base;
using Foundation;
using UIKit;

namespace Ralmevik.iOS.Views.Cells;

[Register(nameof(CheckoutOrderSummaryItemTableViewCell))]
public class CheckoutOrderSummaryItemTableViewCell : BaseCollectionViewCell
{
    protected override void Setup()
    {
        base.Setup();

        // Bounds masking is turned off so a shadow drawn outside the cell's frame is not clipped
        // away.
        Layer.MasksToBounds = false;
        // Only the blur radius is set. A layer's shadow opacity defaults to zero, so no shadow
        // shows unless that opacity is raised.
        Layer.ShadowRadius = 5;
    }

    protected override void ApplyBindings()
    {
    }

    [Outlet]
    UIStackView ProductImageStackView { get; set; }

    [Outlet]
    MvxLazyImageLoadingView ProductImageView { get; set; }

    [Outlet]
    UILabel ProductNameLabel { get; set; }

    [Outlet]
    UILabel SeeAllLabel { get; set; }

    [Outlet]
    UIStackView SeeAllStackView { get; set; }

    /// <summary>
    /// Disposes each of the five outlets and sets it to null.
    /// </summary>
    void ReleaseDesignerOutlets()
    {
        if (ProductImageStackView != null)
        {
            ProductImageStackView.Dispose();
            ProductImageStackView = null;
        }

        if (ProductImageView != null)
        {
            ProductImageView.Dispose();
            ProductImageView = null;
        }

        if (ProductNameLabel != null)
        {
            ProductNameLabel.Dispose();
            ProductNameLabel = null;
        }

        if (SeeAllLabel != null)
        {
            SeeAllLabel.Dispose();
            SeeAllLabel = null;
        }

        if (SeeAllStackView != null)
        {
            SeeAllStackView.Dispose();
            SeeAllStackView = null;
        }
    }
}
