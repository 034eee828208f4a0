/*
 * Wires the section's collection view to a PolymorphicCollectionViewSource whose only mapping
 * shows each FromRalmevikSectionTileViewModel item in a FromRalmevikCollectionViewCell loaded from
 * the nib of that name.
 */
using Foundation;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.iOS.DataSources;
using Ralmevik.iOS.Tools.Helpers;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    public partial class FromRalmevikSectionTableViewCell
    {
        private PolymorphicCollectionViewSource _source;

        /// <summary>
        /// The gallery's source: each tile (FromRalmevikSectionTileViewModel) is shown by a
        /// FromRalmevikCollectionViewCell.
        /// </summary>
        private void InitializeCollectionViewSetup()
        {
            // The reuse identifier and the nib name both come from nameof, so renaming
            // FromRalmevikCollectionViewCell also means renaming its nib file.
            _source = new PolymorphicCollectionViewSource(CollectionView)
            {
                TableView = CollectionView,
                Mappings = new ICellMapping[]
                {
                    new CellMapping<FromRalmevikSectionTileViewModel>(nameof(FromRalmevikCollectionViewCell), UINib.FromName(nameof(FromRalmevikCollectionViewCell), NSBundle.MainBundle))
                }
            };
            // The source is handed over only after its mappings are set.
            CollectionView.Source = _source;
        }
    }
}
