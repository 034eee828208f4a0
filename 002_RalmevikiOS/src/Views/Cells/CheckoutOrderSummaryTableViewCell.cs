/*
 * Checkout order summary row that builds two collection views in code and adds one into each of
 * two stack views from the interface file. It registers the order summary item cell on both new
 * views and on the CollectionView outlet. Each new view gets 300 by 71 items, no line spacing, no
 * scrolling and a clear background. All of this happens in Setup; ApplyBindings is empty, so no
 * items or texts are bound here.
 */
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.ViewModels.Cells;
using Foundation;
using UIKit;

namespace Ralmevik.iOS.Views.Cells;

[Register(nameof(CheckoutOrderSummaryTableViewCell))]
public class CheckoutOrderSummaryTableViewCell : BaseTableViewCell
{
    protected override void Setup()
    {
        base.Setup();

        // New views are made on every Setup call. After Setup they are held only by the stack
        // views they are added to.
        DynamicHeightCategoriesCollectionView collectionView = new();
        DynamicHeightCategoriesCollectionView collectionView2 = new();

        // Without this, autoresizing-mask constraints would conflict with the constraints the
        // stack view adds when it arranges these views.
        collectionView.TranslatesAutoresizingMaskIntoConstraints = false;
        collectionView2.TranslatesAutoresizingMaskIntoConstraints = false;

        // Once arranged, each stack view positions and sizes its collection view.
        FirstCollectionView.AddArrangedSubview(collectionView);
        SecondCollectionView.AddArrangedSubview(collectionView2);

        // Item size and spacing go on the flow layout object, which the delegate wrappers below
        // are built from.
        collectionView.CollectionViewDelegateFlowLayout.ItemSize = new System.Drawing.SizeF(300, 71);
        collectionView2.CollectionViewDelegateFlowLayout.ItemSize = new System.Drawing.SizeF(300, 71);
        collectionView.CollectionViewDelegateFlowLayout.MinimumLineSpacing = 0;
        collectionView2.CollectionViewDelegateFlowLayout.MinimumLineSpacing = 0;

        // The nib is registered under the cell type's name, so that name is the reuse identifier
        // for dequeuing items.
        collectionView.CollectionView.RegisterNibForCell(CheckoutOrderSummaryItemTableViewCell.Nib, nameof(CheckoutOrderSummaryItemTableViewCell));
        // The wrapper is handed the flow layout set up above. With scrolling off, the view's
        // content never scrolls inside it.
        collectionView.Delegate = new DelegateFlowLayoutWrapper(collectionView.CollectionViewDelegateFlowLayout);
        collectionView.ScrollEnabled = false;
        collectionView.BackgroundColor = UIColor.Clear;

        collectionView2.CollectionView.RegisterNibForCell(CheckoutOrderSummaryItemTableViewCell.Nib, nameof(CheckoutOrderSummaryItemTableViewCell));
        collectionView2.Delegate = new DelegateFlowLayoutWrapper(collectionView.CollectionViewDelegateFlowLayout);
        collectionView2.ScrollEnabled = false;
        collectionView2.BackgroundColor = UIColor.Clear;

        // The CollectionView outlet gets the same item cell registration, but none of the size,
        // delegate or background settings given to the built views.
        CollectionView.CollectionView.RegisterNibForCell(CheckoutOrderSummaryItemTableViewCell.Nib, nameof(CheckoutOrderSummaryItemTableViewCell));
    }

    protected override void ApplyBindings()
    {
    }

    [Outlet]
    DynamicHeightCategoriesCollectionView CollectionView { get; set; }

    [Outlet]
    DynamicHeightCategoriesCollectionView CollectionView2 { get; set; }

    [Outlet]
    UIStackView FirstCollectionView { get; set; }

    [Outlet]
    NSLayoutConstraint HeightConstraints { get; set; }

    [Outlet]
    UILabel MessageLabel { get; set; }

    [Outlet]
    UIView RootView { get; set; }

    [Outlet]
    UIStackView SecondCollectionView { get; set; }

    [Outlet]
    RoundedCornerButton ViewOrderDetailButton { get; set; }

    /// <summary>
    /// Disposes each of the eight outlets and sets it to null; the null checks skip outlets already
    /// cleared.
    /// </summary>
    void ReleaseDesignerOutlets()
    {
        if (CollectionView != null)
        {
            CollectionView.Dispose();
            CollectionView = null;
        }

        if (CollectionView2 != null)
        {
            CollectionView2.Dispose();
            CollectionView2 = null;
        }

        if (FirstCollectionView != null)
        {
            FirstCollectionView.Dispose();
            FirstCollectionView = null;
        }

        if (HeightConstraints != null)
        {
            HeightConstraints.Dispose();
            HeightConstraints = null;
        }

        if (MessageLabel != null)
        {
            MessageLabel.Dispose();
            MessageLabel = null;
        }

        if (RootView != null)
        {
            RootView.Dispose();
            RootView = null;
        }

        if (SecondCollectionView != null)
        {
            SecondCollectionView.Dispose();
            SecondCollectionView = null;
        }

        if (ViewOrderDetailButton != null)
        {
            ViewOrderDetailButton.Dispose();
            ViewOrderDetailButton = null;
        }
    }
}
