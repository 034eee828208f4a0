/*
 * The quantity row of a product page. It shows the current quantity, and its minus and plus
 * buttons both run the one quantity-selection command given by the creator. An info link appears
 * when the product has shipping restrictions by state or by zip code. Qty is kept as text, and the
 * minus button's state is derived from it on every change.
 */
using MvvmCross.Commands;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO;
using Ralmevik.DTO.Salesforce;
using Product = Ralmevik.DTO.Salesforce.Product;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class QuantitySelectionCellViewModel : BaseCellViewModel
    {
        private string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        private string _qty;
        public string Qty
        {
            get => _qty;
            set
            {
                SetProperty(ref _qty, value);
                // CanReduceQuantity depends on Qty, so it is raised here. "3" gives true; "1",
                // "0", "abc" or null give false.
                RaisePropertyChanged(nameof(CanReduceQuantity));
            }
        }

        private bool _shippingRestrictionsVisible;
        public bool ShippingRestrictionsVisible
        {
            get => _shippingRestrictionsVisible;
            set => SetProperty(ref _shippingRestrictionsVisible, value);
        }

        /// <summary>
        /// Command behind the info button; its name is kept as written.
        /// </summary>
        public IMvxAsyncCommand ShippingRestritionsInfoCommand { get; }
        public IMvxAsyncCommand QuantitySelectionCommand { get; }

        // The row's minus, plus and info buttons: minus and plus open the quantity picker, info
        // tells of the shipping restrictions.
        public bool CanReduceQuantity => decimal.TryParse(Qty, out var qty) && qty > 1;
        /// <summary>
        /// The plus button is enabled whenever a selection command was supplied; there is no upper
        /// limit here.
        /// </summary>
        public bool CanIncreaseQuantity => QuantitySelectionCommand != null;
        public IMvxAsyncCommand ReduceQuantityCommand => QuantitySelectionCommand;
        public IMvxAsyncCommand IncreaseQuantityCommand => QuantitySelectionCommand;
        public IMvxAsyncCommand InfoCommand => ShippingRestritionsInfoCommand;

        private string _shippingRestrictionsTitle;
        public string ShippingRestrictionsTitle
        {
            get => _shippingRestrictionsTitle;
            set => SetProperty(ref _shippingRestrictionsTitle, value);
        }

        public QuantitySelectionCellViewModel(string qty,  Product product, IMvxAsyncCommand quantitySelectionCommand, IMvxAsyncCommand shippingRestrictionsCommand)
        {
            Title = Strings.Qty;
            Qty = qty;
            // Either kind of restriction, state or zip code, is enough to show the info link.
            ShippingRestrictionsVisible = product.HasShippingStateRestrictions() || product.HasShippingZipcodeRestrictions();
            QuantitySelectionCommand = quantitySelectionCommand;
            ShippingRestritionsInfoCommand = shippingRestrictionsCommand;
            ShippingRestrictionsTitle = Strings.ShippingRestrictions;
        }
    }
}
