using Foundation;
using UIKit;
using CoreGraphics;

using Ralmevik.iOS.Views.Base;
namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Derives from BaseCardTableViewCell rather than BaseTableViewCell, so its card behaviour
    /// comes from that base.
    /// </summary>
    [Register("RecentlyPurchasedTableViewCell")]
    public class RecentlyPurchasedTableViewCell : BaseCardTableViewCell
    {
        static RecentlyPurchasedTableViewCell()
        {
        }


        protected override void Setup()
        {
            base.Setup();



        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();



        }

        [Outlet]
        private UILabel CardTitleLabel { get; set; }

        [Outlet]
        private UIView CardView { get; set; }

        /// <summary>
        /// Paging indicator beside the products collection; its container is a separate outlet so
        /// both can be laid out apart.
        /// </summary>
        [Outlet]
        private UIPageControl PageControl { get; set; }

        [Outlet]
        private UIView PageControlContainer { get; set; }

        [Outlet]
        private UICollectionView ProductsCollectionView { get; set; }

        private void ReleaseDesignerOutlets()
        {
        }
    }
}
