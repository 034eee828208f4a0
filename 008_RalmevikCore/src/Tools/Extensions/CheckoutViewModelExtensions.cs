/*
 * Checkout helpers on ICheckoutViewModel that update the basket held in a shared
 * IModelState<CheckoutState>, pick the next screen, and turn API failures into alerts. Each call
 * that changes the basket writes the service's returned basket back into
 * checkoutState.State.Basket, so later steps read the server's latest copy. The payment handler
 * caches the preferred address and whether any addresses exist in that state, so repeat visits
 * skip those customer calls. The error handlers return true when they showed an alert or
 * recovered, and false when the caller must handle the case.
 */
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using Ralmevik.SAL.Salesforce;

namespace Ralmevik.Core.Tools.Extensions
{
    public static class CheckoutViewModelExtensions
    {
        /// <summary>
        /// Any step other than ShippingAddress is treated as billing. A null address leaves the
        /// basket untouched.
        /// </summary>
        public static async Task HandleBasketStateForAddressChangeAsync(this ICheckoutViewModel viewModel,
            IModelState<CheckoutState> checkoutState, CustomerAddress selectedAddress, CheckoutStep checkoutStep, bool setAsBilling = false)
        {
            if (selectedAddress == null)
            {
                return;
            }

            var orderAddress = OrderAddress.FromCustomerAddress(selectedAddress);

            if (checkoutStep == CheckoutStep.ShippingAddress)
            {
                // The first shipment with no delivery method or ship-to-address is used, and the
                // code relies on at least one such shipment existing.
                var shipment = checkoutState.State.Basket.Shipments.FirstOrDefault(x => x.DeliveryMethod == null || x.DeliveryMethod == DeliveryMethod.ShipToAddress);

                // setAsBilling is forwarded so the same call can also apply the shipping address
                // as the billing address.
                checkoutState.State.Basket =
                    await viewModel.BasketService.UpdateBasketShippingAddressAsync(checkoutState.State.Basket.BasketId,
                        shipment.ShipmentId, orderAddress, setAsBilling);
            }
            else
            {
                checkoutState.State.Basket =
                    await viewModel.BasketService.UpdateBasketBillingAddressAsync(checkoutState.State.Basket.BasketId,
                        orderAddress);
            }
        }

        /// <summary>
        /// The checks run in a fixed order, and the first one that matches navigates and returns: a
        /// valid billing address already on the basket, then a guest user, then a preferred
        /// address, then stored addresses, and finally the empty address form.
        /// </summary>
        public static async Task HandleBasketStateChangeForPaymentAndNavigateAsync(this ICheckoutViewModel viewModel,
            IModelState<CheckoutState> checkoutState, bool userIsLoggedIn)
        {
            //tell basket we chose a billing address
            if (checkoutState.State.Basket.HasValidBillingAddress())
            {
                await viewModel.NavigationService.Navigate<OrderSummaryViewModel>();
                return;
            }

            //user isn't logged in, we should send them to an address form page where the SDG says the can log in later in the order summary OR provide an address
            if (!userIsLoggedIn)
            {
                // Guests have no stored addresses to choose from, so they go straight to the
                // address form for the billing step.
                await viewModel.NavigationService.Navigate<CheckoutAddOrEditAddressViewModel, CheckoutAddressParameter>(
                    new CheckoutAddressParameter
                    {
                        CheckoutStep = CheckoutStep.BillingAddress, PreviousCheckoutStep = CheckoutStep.PaymentMethod
                    });
                return;
            }

            //check user preferred billing address
            if (checkoutState.State.UserPreferredAddress == null)
            {
                //we store this address so we dont end up making these calls multiple times unnecessarily
                checkoutState.State.UserPreferredAddress =
                    await viewModel.CustomerService.GetPreferredAddressOrDefaultAsync();
            }

            //found preferred address
            if (checkoutState.State.UserPreferredAddress != null)
            {
                // The preferred address becomes the billing address before the summary screen, so
                // the summary shows the updated basket.
                checkoutState.State.Basket = await viewModel.BasketService.UpdateBasketBillingAddressAsync(
                    checkoutState.State.Basket.BasketId,
                    OrderAddress.FromCustomerAddress(checkoutState.State.UserPreferredAddress));

                await viewModel.NavigationService.Navigate<OrderSummaryViewModel>();
                return;
            }

            //no preferred address, so we check for addresses
            //we store this so we dont end up making these calls multiple times unnecessarily
            if (!checkoutState.State.UserHasAddresses.HasValue)
            {
                // The result is cached as a nullable bool, so null means "not checked yet" rather
                // than "no addresses".
                checkoutState.State.UserHasAddresses = await CustomerHasStoredAddressesAsync(viewModel);
            }
            //we have addresses
            if (checkoutState.State.UserHasAddresses.Value)
            {
                await viewModel.NavigationService.Navigate<CheckoutAddressListViewModel, CheckoutAddressParameter>(
                    new CheckoutAddressParameter
                    {
                        CheckoutStep = CheckoutStep.BillingAddress, PreviousCheckoutStep = CheckoutStep.PaymentMethod
                    });
                return;
            }

            //we have no stored addresses so might as well take them straight to the address form list
            await viewModel.NavigationService.Navigate<CheckoutAddOrEditAddressViewModel, CheckoutAddressParameter>(
                new CheckoutAddressParameter
                {
                    CheckoutStep = CheckoutStep.BillingAddress, PreviousCheckoutStep = CheckoutStep.PaymentMethod
                });
        }

        /// <summary>
        /// Only the reported TotalResults is checked, not the returned items.
        /// </summary>
        public static async Task<bool> CustomerHasStoredAddressesAsync(this ICheckoutViewModel viewModel)
        {
            var customerAddresses = await viewModel.CustomerService.GetAllAddressesAsync();
            return customerAddresses.TotalResults > 0;
        }

        public static async Task<bool> CustomerHasStoredPaymentsAsync(this ICheckoutViewModel viewModel)
        {
            var storedPayments = await viewModel.CustomerService.GetPaymentCardsAsync();
            return storedPayments.Count > 0;
        }

        /// <summary>
        /// Every basket line whose ProductId matches an out-of-stock item is removed, with one
        /// alert per line shown before its removal. The method returns true if at least one removal
        /// succeeded.
        /// </summary>
        public static async Task<bool> HandleItemsOutOfStockForBasketState(this ICheckoutViewModel viewModel,
            IModelState<CheckoutState> basketState)
        {
            var basket = basketState.State.Basket;
            var outOfStockItems = basket.GetOutOfStockItems();

            // The query is lazy, so it runs once for Any and again for the foreach. It always
            // reads the original basket's ProductItems, not the baskets returned by later
            // removals.
            var itemsRemove = basket.ProductItems.Where(p => outOfStockItems.Any(f => f.ProductId == p.ProductId));

            if (!itemsRemove.Any())
            {
                return false;
            }

            var removed = false;
            try
            {
                foreach (var item in itemsRemove)
                {
                    await viewModel.UserDialogs.AlertAsync(string.Format(Strings.ItemOutOfStock, item.ProductName));
                    // Each removal returns a new basket, and the next removal and the final stored
                    // state both use the latest one.
                    basket =
                        await viewModel.BasketService.RemoveItemFromBasketAsync(basket.BasketId,
                            item.ItemId);
                    removed = true;
                }
            }
            catch (System.Exception e)
            {
                // An exception stops the loop, and removals already done are kept, because basket
                // still holds the last successful result and is stored below.
                viewModel.Logger.Error(e);
            }

            basketState.State.Basket = basket;
            return removed;
        }


        /// <summary>
        /// Only the exception types listed get an alert and a true result. Any other type returns
        /// false without showing anything.
        /// </summary>
        public static async Task<bool> HandleCheckoutApiErrorAsync(this ICheckoutViewModel viewModel, System.Exception ex)
        {
            switch (ex)
            {
                case InvalidShippingMethodIdException _:
                    await viewModel.UserDialogs.AlertAsync(new AlertConfig
                    {
                        Title = Strings.Oops_Server, Message = Strings.VerifyShippingMethod
                    });
                    return true;
                // These three address-related failures share the same shipping-address message.
                case AddressNotFoundException _:
                case InvalidShipmentIdException _:
                case CustomerAddressIdNotApplicableException _:
                    await viewModel.UserDialogs.AlertAsync(new AlertConfig
                    {
                        Title = Strings.Oops_Server, Message = Strings.VerifyShippingAddress
                    });
                    return true;
                // These payment-instrument failures share the billing-address message.
                case PaymentInstrumentNotFoundException _:
                case InvalidPaymentMethodIdException _:
                case PaymentInstrumentPermanentlyMaskedException _:
                    await viewModel.UserDialogs.AlertAsync(new AlertConfig
                    {
                        Title = Strings.Oops_Server, Message = Strings.PaymentBillingAddressMessage
                    });
                    return true;
                case HookStatusException hookStatusException:
                    await viewModel.UserDialogs.AlertAsync(new AlertConfig
                    {
                        Title = Strings.Oops_Server, Message = hookStatusException.Fault.Arguments.StatusMessage
                    });
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Registered auth failures return false so the caller can send the user to log in.
        /// Otherwise the user is alerted, logged in again as a guest, and given a new basket.
        /// </summary>
        public static async Task<bool> HandleUnauthorizedAsync(this ICheckoutViewModel viewModel, IModelState<CheckoutState> checkoutState,
            UnauthorizedException arg)
        {
            //customer needs to login
            if (arg.AuthType == AuthTypeEnum.Registered)
            {
                return false;
            }

            //access token expired, create a new one?
            await viewModel.UserDialogs.AlertAsync(Strings.Oops_Client, Strings.Something_Went_Wrong);

            try
            {
                await viewModel.AuthenticationService.LoginGuestAsync();

                //create a fresh basket and then re-parent to checkout
                checkoutState.State.Basket =
                    await viewModel.BasketService.CreateBasketAsync(checkoutState.State.Basket);
                return true;
            }
            catch (System.Exception e)
            {
                // If the guest login or basket creation fails, the error is logged and false lets
                // the caller handle it.
                viewModel.Logger.Error(e);
                return false;
            }
        }
    }
}
