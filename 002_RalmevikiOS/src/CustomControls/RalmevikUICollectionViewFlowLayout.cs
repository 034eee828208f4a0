using System;
using CoreGraphics;
using UIKit;

namespace Ralmevik.iOS.CustomControls
{
    /// <summary>
    /// Flow layout whose scroll direction and item size can be switched after load (product strips
    /// scroll sideways, grids down).
    /// </summary>
    public class RalmevikUICollectionViewFlowLayout : UICollectionViewFlowLayout
    {
        public void UpdateScrollDirection(UICollectionViewScrollDirection direction)
        {
            ScrollDirection = direction;
            InvalidateLayout();
        }

        /// <summary>
        /// Items keep the width to height proportion given, fitted to the collection's height when
        /// it has one.
        /// </summary>
        public void UpdateToProportionalItemSize(nfloat width, nfloat height)
        {
            var available = CollectionView?.Bounds.Height ?? 0;
            var itemHeight = available > 0 ? available - SectionInset.Top - SectionInset.Bottom : height;
            ItemSize = new CGSize(width * itemHeight / height, itemHeight);
            InvalidateLayout();
        }
    }
}
