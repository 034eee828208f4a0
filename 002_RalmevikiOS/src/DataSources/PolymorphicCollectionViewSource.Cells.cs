using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Foundation;
using UIKit;

namespace Ralmevik.iOS.DataSources
{
    /// <summary>
    /// The part of PolymorphicCollectionViewSource that keeps the collection view it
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

        /// <summary>The cell mappings the cells are picked by (those of the screen that shows it).</summary>
        public System.Collections.Generic.IEnumerable<Ralmevik.iOS.Tools.Helpers.ICellMapping> Mappings { get; set; }

        private readonly System.Collections.Generic.HashSet<string> _registeredNibs = new System.Collections.Generic.HashSet<string>();

        /// <summary>
        /// The cell of the first mapping whose cell view model type the item is, made from the
        /// mapping's nib; else the cell named after the item's type (XCellViewModel or XCellModel
        /// by XCollectionViewCell or XCell).
        /// </summary>
        protected override UICollectionViewCell GetOrCreateCellFor(UICollectionView collectionView, NSIndexPath indexPath, object item)
        {
            var mapping = Mappings?.FirstOrDefault(m => item != null && m.ModelType.IsInstanceOfType(item));
            var nibName = mapping?.IBNibName;
            if (nibName == null && item != null)
            {
                var name = item.GetType().Name;
                var stem = name.EndsWith("CellViewModel") ? name.Substring(0, name.Length - "CellViewModel".Length)
                         : name.EndsWith("CellModel") ? name.Substring(0, name.Length - "CellModel".Length) : name;
                nibName = new[] { stem + "CollectionViewCell", stem + "Cell" }.FirstOrDefault(n => NibLoader.FindClass(n) != null);
            }
            if (nibName == null)
                return base.GetOrCreateCellFor(collectionView, indexPath, item);
            if (_registeredNibs.Add(nibName))
                collectionView.RegisterNibForCell(mapping?.Nib ?? UINib.FromName(nibName, NSBundle.MainBundle), nibName);
            return (UICollectionViewCell)collectionView.DequeueReusableCell(nibName, indexPath);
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
