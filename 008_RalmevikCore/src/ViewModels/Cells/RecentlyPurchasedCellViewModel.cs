/*
 * Groups a list of recently purchased products into carousel pages of two, each page a
 * PurchasedProductCellViewModel. The same add-to-cart callback is passed to every page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class RecentlyPurchasedCellViewModel : BaseCollectionCellViewModel<PurchasedProductCellViewModel>
    {
        private bool _isPagingVisible;
        private ObservableCollection<BaseCellViewModel> _listItems;

        public string RecentlyPurchasedTitle => Strings.Recently_Purchased;

        public bool IsPagingVisible
        {
            get => _isPagingVisible;
            set => SetProperty(ref _isPagingVisible, value);
        }

        public ObservableCollection<BaseCellViewModel> ListItems
        {
            get => _listItems;
            set => SetProperty(ref _listItems, value);
        }

        public RecentlyPurchasedCellViewModel(List<Product> products, Func<Product, Task> doAddToCart)
        {
            ObservableCollection<BaseCellViewModel> pairedItems = new ObservableCollection<BaseCellViewModel>();
            // Steps by two. Five products give the pages (1,2), (3,4) and (5, none), so the last
            // page has no second product. An empty list gives no pages.
            for (int i = 0; i < products.Count; i += 2)
            {
                var product = products[i];
                Product productTwo = null;
                if (i + 1 < products.Count)
                {
                    productTwo = products[i + 1];
                }
                pairedItems.Add(new PurchasedProductCellViewModel(product, productTwo, doAddToCart));
            }

            // Paging dots only when there is more than one page to swipe through.
            IsPagingVisible = pairedItems.Count > 1;
            ListItems = pairedItems;
        }
    }
}
