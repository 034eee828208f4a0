using CoreGraphics;
using Foundation;
using Ralmevik.iOS.DataSources;
using MvvmCross.Commands;
using System.Threading.Tasks;
using UIKit;

namespace Ralmevik.iOS.Views.Base
{
    /// <summary>
    /// Collection source for a carousel. When scrolling stops, or when a cell is about to show, it
    /// calls SlideTo, and when scrolling stops it also reports through SwipeCommand.
    /// </summary>
    public class CollectionViewSource : PolymorphicCollectionViewSource
    {
        public IMvxCommand<int> SwipeCommand { get; set; }

        protected virtual bool OnceOnly
        {
            set => base.onceOnly = value;
        }


        public override void DecelerationEnded(UIScrollView scrollView)
        {
            base.DecelerationEnded(scrollView);
            var listWallet = scrollView as UICollectionView;
            if (listWallet == null)
                return;
            // Runs on a thread-pool thread and is not awaited, so DecelerationEnded returns at
            // once. Any exception from SlideTo is not seen here.
            var visible = listWallet.IndexPathForItemAtPoint(new CGPoint(listWallet.Bounds.GetMidX(), listWallet.Bounds.GetMidY()));
            var page = visible?.Row ?? 0;
            _ = Task.Run(async () => await listWallet.SlideTo(page));              // Ensures SlideTo is executed at least on its own thread, i.e. not the main thread

            // Sends the index of the visible page.
            this.SwipeCommand?.Execute(page);
        }

        public override void WillDisplayCell(UICollectionView collectionView, UICollectionViewCell cell, NSIndexPath indexPath)
        {
            base.WillDisplayCell(collectionView, cell, indexPath);
            if (collectionView == null)
                return;
            // Called for every cell shown, so each one starts its own SlideTo to that cell's row.
            _ = Task.Run(async () => await collectionView.SlideTo(indexPath.Row));              // Ensures SlideTo is executed at least on its own thread, i.e. not the main thread
        }
    }
}
