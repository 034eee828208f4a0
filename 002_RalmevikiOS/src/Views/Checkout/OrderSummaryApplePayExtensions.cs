using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using PassKit;
using Ralmevik.Core.Models;
using Ralmevik.Core.ViewModels.Checkout;

namespace Ralmevik.iOS.Views.Checkout
{
    /// <summary>
    /// The order summary view model's Apple Pay side, which speaks PassKit and so lives with the
    /// iOS app: the open sheet's contents (made from the basket when the sheet is requested), and
    /// the sheet's shipping method and contact choices.
    /// </summary>
    public static class OrderSummaryApplePayExtensions
    {
        private static readonly ConditionalWeakTable<OrderSummaryViewModel, OrderSummaryApplePayViewModel> _sheets
            = new ConditionalWeakTable<OrderSummaryViewModel, OrderSummaryApplePayViewModel>();

        extension(OrderSummaryViewModel viewModel)
        {
            public OrderSummaryApplePayViewModel ApplePayViewModel
            {
                get => _sheets.GetValue(viewModel, vm => new OrderSummaryApplePayViewModel(vm.Basket));
                set => _sheets.AddOrUpdate(viewModel, value);
            }

            public Task<double?> ApplyApplePayShippingMethod(string identifier)
                => viewModel.ApplePayViewModel.ApplyApplePayShippingMethod(identifier);

            public Task<List<PlatformShippingOption>> ApplyApplePayAddressRequired(PKContact contact)
                => viewModel.ApplePayViewModel.ApplyApplePayAddressRequired(contact);
        }
    }
}
