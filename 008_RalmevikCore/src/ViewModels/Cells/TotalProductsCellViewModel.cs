/*
 * A header cell that shows a product count, such as "12 " followed by the localized Products word,
 * and a filter link. The link is hidden while OnFilterClick is null.
 */
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class TotalProductsCellViewModel : BaseCellViewModel
    {
        private string _totalProducts;

        public string TotalProducts
        {
            get => _totalProducts;
            set => SetProperty(ref _totalProducts, value);
        }

        public string FilterText => Strings.Filter;

        /// <summary>Opens the filters; the filter link is hidden while no screen sets it.</summary>
        public MvvmCross.Commands.IMvxCommand OnFilterClick { get; set; }

        /// <summary>
        /// Computed on every read from OnFilterClick rather than stored.
        /// </summary>
        public bool FiltersHidden => OnFilterClick == null;

        public TotalProductsCellViewModel(int totalProducts)
        {
            SetCount(totalProducts);
        }

        /// <summary>
        /// Call this to refresh the count. For example, 0 gives "0 " followed by the localized
        /// Products word.
        /// </summary>
        public void SetCount(int totalProducts)
        {
            TotalProducts = $"{totalProducts} {Strings.Products}";
        }
    }
}
