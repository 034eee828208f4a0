
/*
 * Holds the title and store address shown at the head of a store-pickup group in checkout, and
 * each one raises a change notification when set.
 */
namespace Ralmevik.Core.ViewModels.Cells
{
    public class CheckoutStorePickupTitleCellViewModel : BaseCellViewModel
    {
        private string _StoreAddress;

        public string StoreAddress
        {
            get => _StoreAddress;
            set
            {
                _StoreAddress = value;
                MutatePropertyChanged(() => StoreAddress);
            }
        }

        private string _StoreItemsTitle;

        public string StoreItemsTitle
        {
            get => _StoreItemsTitle;
            set
            {
                _StoreItemsTitle = value;
                MutatePropertyChanged(() => StoreItemsTitle);
            }
        }

        /// <summary>
        /// Both values go through the setters, so each raises a notification even during
        /// construction; the arguments come in title, then address order.
        /// </summary>
        public CheckoutStorePickupTitleCellViewModel(string title, string Address)
        {
            StoreAddress = Address;
            StoreItemsTitle = title;
        }
    }
}
