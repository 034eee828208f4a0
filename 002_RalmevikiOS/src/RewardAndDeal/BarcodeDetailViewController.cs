using ValvoDor.iOS;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.Constants;
using Ralmevik.Core.ViewModels.Rewards;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using UIKit;
using ZXing.Common;
using ZXing.QrCode;
using Ralmevik.iOS.RewardAndDeal.CollectionView.CollectionViewSources;
using System.Collections.Generic;

namespace Ralmevik.iOS.RewardAndDeal
{
    /// <summary>
    /// Swipeable rewards barcode screen. The base class pages through the collection view returned
    /// by CollectionView.
    /// </summary>
    [Register("BarcodeDetailViewController")]
    public class BarcodeDetailViewController : BaseSwipeListViewController<BarcodeDetailViewModel>
    {
        /// <summary>
        /// Points the base swipe controller at the collection view from the nib.
        /// </summary>
        public override UICollectionView CollectionView => MyCollectionView;

        /// <summary>
        /// Returns an empty list, so the base class gets no cell mappings from here.
        /// </summary>
        public override IEnumerable<ICellMapping> ViewModelMappings => new List<ICellMapping>();

        [Outlet]
        UIImageView IconImageView { get; set; }

        [Outlet]
        UICollectionView MyCollectionView { get; set; }

        [Outlet]
        UILabel PadingLabel { get; set; }

        [Outlet]
        UIButton SlideBackButton { get; set; }

        [Outlet]
        UIButton SlideForwardButton { get; set; }

        [Outlet]
        UIView StripImageView { get; set; }

        /// <summary>
        /// Adds no bindings of its own beyond the base class's.
        /// </summary>
        protected override void ApplyBindings()
        {
            base.ApplyBindings();
        }

        /// <summary>
        /// Disposes each outlet and sets it to null so the native views are released.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (IconImageView != null)
            {
                IconImageView.Dispose();
                IconImageView = null;
            }

            if (MyCollectionView != null)
            {
                MyCollectionView.Dispose();
                MyCollectionView = null;
            }

            if (PadingLabel != null)
            {
                PadingLabel.Dispose();
                PadingLabel = null;
            }

            if (SlideBackButton != null)
            {
                SlideBackButton.Dispose();
                SlideBackButton = null;
            }

            if (SlideForwardButton != null)
            {
                SlideForwardButton.Dispose();
                SlideForwardButton = null;
            }

            if (StripImageView != null)
            {
                StripImageView.Dispose();
                StripImageView = null;
            }
        }
    }
}
