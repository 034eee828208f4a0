using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// The part of ProductCollectionTableViewCell that holds its view model and the
    /// layout refresh after binding.
    /// </summary>
    public partial class ProductCollectionTableViewCell
    {
        public ProductCollectionCellViewModel ViewModel => DataContext as ProductCollectionCellViewModel;

        /// <summary>Reloads the product tiles and lays the cell out again at their size.</summary>
        private void RefreshCellLayout()
        {
            CollectionView.ReloadData();
            SetNeedsLayout();
            LayoutIfNeeded();
        }
    }
}
