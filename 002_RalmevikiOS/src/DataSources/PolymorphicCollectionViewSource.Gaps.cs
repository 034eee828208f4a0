using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Foundation;
using UIKit;

namespace Ralmevik.iOS.DataSources
{
    /// <summary>
    /// The part of PolymorphicCollectionViewSource the first commit lacks: the collection view it
    /// serves (set as TableView), the nib name kept per cell type, and the once-only flag.
    /// </summary>
    public partial class PolymorphicCollectionViewSource
    {
        protected bool onceOnly;

        protected ConcurrentDictionary<Type, string> ReusableCellDictionary { get; } = new ConcurrentDictionary<Type, string>();

        public PolymorphicCollectionViewSource()
        {
        }

        public PolymorphicCollectionViewSource(UICollectionView collectionView) : base(collectionView)
        {
        }

        public UICollectionView TableView
        {
            get => CollectionView;
            set => CollectionView = value;
        }

        /// <summary>The index path of an item (pages are laid out along x, one section).</summary>
        public NSIndexPath ReverseXIndexPathLookup(int section, int item) => NSIndexPath.FromItemSection(item, section);
    }

    public static class DictionaryTools
    {
        /// <summary>The nib name kept for the cell type of that name.</summary>
        public static bool TryGetValue(ConcurrentDictionary<Type, string> dictionary, string typeName, out string value)
        {
            var entry = dictionary.FirstOrDefault(e => e.Key.Name == typeName);
            value = entry.Value;
            return entry.Key != null;
        }
    }
}

namespace Ralmevik.iOS.Tools.Enums
{
    /// <summary>The collection cell types a polymorphic collection source registers nibs for.</summary>
    public enum CellType
    {
    }
}

namespace Ralmevik.iOS.Views.Base
{
    public static class CollectionViewExtensions
    {
        /// <summary>Scrolls the collection view (on the main thread) so the item is centred.</summary>
        public static Task SlideTo(this UICollectionView collectionView, nint item)
        {
            var done = new TaskCompletionSource<bool>();
            collectionView.BeginInvokeOnMainThread(() =>
            {
                if (item >= 0 && item < collectionView.NumberOfItemsInSection(0))
                    collectionView.ScrollToItem(NSIndexPath.FromItemSection(item, 0), UICollectionViewScrollPosition.CenteredHorizontally, true);
                done.TrySetResult(true);
            });
            return done.Task;
        }
    }
}
