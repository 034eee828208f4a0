/*
 * Declares a table cell whose layout holds a nested collection view, a page control inside its own
 * container, a background image, and title and header labels. Setup and ApplyBindings are empty
 * overrides that do not call their base versions, so this class neither configures the collection
 * view nor binds data to any outlet.
 */
using Foundation;
using UIKit;

using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells;

[Register("PoolProfileImagesTableViewCell")]
public class PoolProfileImagesTableViewCell : BaseTableViewCell
{
    static PoolProfileImagesTableViewCell()
    {
    }

    protected override void Setup()
    {

    }
    protected override void ApplyBindings()
    {
    }

    [Outlet]
    UIImageView BackgroundImage { get; set; }

    [Outlet]
    UILabel CollectionHeaderLabel { get; set; }

    [Outlet]
    UIView Container { get; set; }

    [Outlet]
    UIPageControl PageControl { get; set; }

    [Outlet]
    UIView PageControlContainer { get; set; }

    /// <summary>
    /// Nested collection view. No data source, delegate or layout is assigned to it in this class.
    /// </summary>
    [Outlet]
    UICollectionView ProfileImages { get; set; }

    [Outlet]
    UILabel TitleText { get; set; }

    /// <summary>
    /// Each of the seven outlets is disposed only if it is still set, and then nulled.
    /// </summary>
    void ReleaseDesignerOutlets()
    {
        if (BackgroundImage != null)
        {
            BackgroundImage.Dispose();
            BackgroundImage = null;
        }

        if (CollectionHeaderLabel != null)
        {
            CollectionHeaderLabel.Dispose();
            CollectionHeaderLabel = null;
        }

        if (Container != null)
        {
            Container.Dispose();
            Container = null;
        }

        if (PageControl != null)
        {
            PageControl.Dispose();
            PageControl = null;
        }

        if (PageControlContainer != null)
        {
            PageControlContainer.Dispose();
            PageControlContainer = null;
        }

        if (ProfileImages != null)
        {
            ProfileImages.Dispose();
            ProfileImages = null;
        }

        if (TitleText != null)
        {
            TitleText.Dispose();
            TitleText = null;
        }
    }

}
