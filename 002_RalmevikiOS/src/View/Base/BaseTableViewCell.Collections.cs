using Foundation;
using UIKit;

namespace Ralmevik.iOS.View.Base
{
    // Helpers the pool cells with a nested collection call (MyPoolDevicesTableViewCell,
    // MyPoolProfilesCollectionTableViewCell).
    public partial class BaseTableViewCell
    {
        /// <summary>Reloads every collection view inside the cell, so it lays out its items at the cell's size.</summary>
        protected void ReloadCollectionViewSource()
        {
            foreach (var collection in FindSubviews<UICollectionView>(ContentView ?? this))
                collection.ReloadData();
        }

        /// <summary>Puts the card background image behind the cell's content.</summary>
        protected void SetBackgroundImage()
        {
            BackgroundView = new UIImageView(UIImage.FromBundle("card_background"));
        }

        static System.Collections.Generic.IEnumerable<T> FindSubviews<T>(UIView view) where T : UIView
        {
            foreach (var subview in view.Subviews)
            {
                if (subview is T match)
                    yield return match;
                foreach (var nested in FindSubviews<T>(subview))
                    yield return nested;
            }
        }
    }
}
