/*
 * Runs a full signed-in checkout through the app's screens: cart, address, card entry, order
 * summary and placing the order. It then follows the placed order into the order, order-detail and
 * perks histories. A second test calls the basket service directly to hold two gift cards and a
 * credit card, lowers the quantity, and checks which gift cards loading the summary leaves. A
 * third loads an iOS cell from its nib and reads a non-public label through reflection. Dialog
 * text is checked against the entries TestDialogs records, counted from a point taken just before
 * each action.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// A signed-in customer checks out the cart (shipping address, card, shipping
    /// method, a bad promo code told once, place order; a shipment naming no delivery method is
    /// confirmed as shipped), and the order then shows in the order and perks histories.
    /// </summary>
    [Collection("Backend")]
    public class CheckoutTests
    {
        /// <summary>
        /// Picks the first entry row whose title matches the string resource, ignoring case; First
        /// throws if the screen has no such row.
        /// </summary>
        private static EntryCellViewModel Entry(BaseListViewModel screen, string title)
            => screen.ListItems.OfType<EntryCellViewModel>().First(e => string.Equals(e.Title, title, StringComparison.OrdinalIgnoreCase));

        [Fact]
        public async Task Checking_out_places_the_order_and_it_shows_in_the_order_history()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("checkout");
            var detail = await app.ShowAsync<ProductDetailViewModel, ProductDetailParameter>(new ProductDetailParameter { ProductId = "1101" });
            await detail.AddToCartCommand.ExecuteAsync();

            var cart = await app.ShowAsync<CartViewModel>();
            await CoreApp.WaitUntilAsync(() => cart.CanCheckOut && !cart.IsBusy);
            // Checkout is expected to open the address screen first for this new customer.
            await cart.CheckoutCommand.ExecuteAsync();

            var address = await app.TopAsync<CheckoutAddOrEditAddressViewModel>();
            Entry(address, Strings.AddressTitle).Value = "Home";
            Entry(address, Strings.First_Name).Value = "Pat";
            Entry(address, Strings.Last_Name).Value = "Swimmer";
            Entry(address, Strings.Phone_Number).Value = "555-010-2030";
            Entry(address, Strings.Street_Address).Value = "1500 E Indian School Rd";
            Entry(address, Strings.City).Value = "Phoenix";
            Entry(address, Strings.State).Value = "AZ";
            Entry(address, Strings.Zipcode).Value = "85014";
            await address.SaveCommand.ExecuteAsync();
            // If saving leaves the address screen on top, the failure message lists every dialog
            // shown so far to explain why.
            Assert.True(!(app.Presenter.Top is CheckoutAddOrEditAddressViewModel), string.Join("; ", app.Dialogs.Shown));

            var card = await app.TopAsync<CheckoutAddPaymentMethodViewModel>();
            var number = card.ListItems.OfType<EntryCardCellViewModel>().Single();
            number.Value = "4111111111111111";
            // TextChanged is raised after setting Value, as typing would do, here and again when
            // the number is re-entered below.
            number.TextChanged();
            var expiry = card.ListItems.OfType<EntryDatePickerCellViewModel>().Single();
            // An expired card is refused and told once: the cleared card is not sent again.
            expiry.SelectedDate = new DateTime(DateTime.Today.Year - 1, 5, 1);
            Entry(card, Strings.NameOnCard).Value = "Pat Swimmer";
            var before = app.Dialogs.Shown.Count;
            await card.AnchorButtonCommand.ExecuteAsync();
            // Exactly one alert must follow the refused card. Its title is null, so the entry has
            // two spaces between the colon and the bar.
            Assert.Equal(new[] { "Alert:  | " + Strings.Something_Went_Wrong }, app.Dialogs.Shown.Skip(before));
            // The number is typed again and the expiry is moved two years ahead before the second
            // try.
            number.Value = "4111111111111111";
            number.TextChanged();
            expiry.SelectedDate = new DateTime(DateTime.Today.Year + 2, 5, 1);
            Entry(card, Strings.NameOnCard).Value = "Pat Swimmer";
            await card.AnchorButtonCommand.ExecuteAsync();
            Assert.True(!(app.Presenter.Top is CheckoutAddPaymentMethodViewModel), string.Join("; ", app.Dialogs.Shown));

            var summary = await app.TopAsync<OrderSummaryViewModel>();
            await CoreApp.WaitUntilAsync(() => summary.ListItems?.Any() == true && !summary.IsBusy);
            // Express chosen on the shipping methods row is what the totals charge.
            var methods = summary.ListItems.OfType<ShippingMethodsCellViewModel>().Single();
            var express = methods.ListItems.OfType<ShippingMethodCellViewModel>().Single(m => m.Title == "Express Shipping");
            await methods.ItemSelectedCommand.ExecuteAsync(express);
            // The wait ends once the totals row charges the express price and the summary is no
            // longer busy; the assertion after it fails if the timeout ran out first.
            await CoreApp.WaitUntilAsync(() => summary.ListItems.OfType<OrderSummaryTotalCellViewModel>().SingleOrDefault()?.Shipping == express.Price && !summary.IsBusy);
            Assert.Equal(express.Price, summary.ListItems.OfType<OrderSummaryTotalCellViewModel>().Single().Shipping);
            // The card's security code is typed on the summary.
            summary.ListItems.OfType<OrderSummaryPaymentMethodCellViewModel>().Single().SecurityCode = "123";
            // A bad promo code is told once: no retry and no second "Try Again" dialog after it.
            var shown = app.Dialogs.Shown.Count;
            var promo = summary.ListItems.OfType<PromoCodeCellViewModel>().Single();
            promo.Code = "NOSUCHCODE";
            await promo.ApplyCodeCommand.ExecuteAsync();
            // Exactly one alert must follow the apply, and its message is the invalid-code text
            // formatted with the code that was typed.
            Assert.Equal(new[] { "Alert: " + Strings.Oops_Server + " | " + string.Format(Strings.PromocodeNotValid, "NOSUCHCODE") }, app.Dialogs.Shown.Skip(shown));
            // The grand total is read before placing the order, because the summary is no longer
            // on top afterwards.
            var grandTotal = summary.GrandTotal;
            await summary.PlaceOrderButtonCommand.ExecuteAsync();
            Assert.True(app.Presenter.Top is OrderConfirmationViewModel, app.Presenter.Top?.GetType().Name + ": " + string.Join("; ", app.Dialogs.Shown));
            var confirmation = await app.TopAsync<OrderConfirmationViewModel>();

            var history = await app.ShowAsync<TransactionListViewModel>();
            await CoreApp.WaitUntilAsync(() => history.ListItems?.OfType<TransactionCellViewModel>().Any() == true && !history.IsBusy);
            // Single holds because the customer was created for this test, so the history contains
            // only this order.
            var order = history.ListItems.OfType<TransactionCellViewModel>().Single();
            Assert.Equal(Strings.OrderNumber + " " + order.TransactionId, confirmation.ViewTitle);
            Assert.Equal(1, order.ItemCount);
            Assert.False(string.IsNullOrEmpty(order.TransactionStatus));
            // The paid total (item, shipping and tax) the summary showed.
            Assert.StartsWith("$" + order.TransactionItemTotal, grandTotal);
            Assert.NotEqual("$24.99", grandTotal.Substring(0, 6));

            // A shipment that names no delivery method was shipped, as the summary takes it.
            var placed = await app.Resolve<IOrdersService>().GetOrderAsync(order.TransactionId);
            // Every shipment of the fetched order has its delivery method cleared before the order
            // is passed as the confirmation screen's parameter.
            placed.Shipments.ForEach(shipment => shipment.DeliveryMethod = null);
            var shipped = await app.ShowAsync<OrderConfirmationViewModel, Ralmevik.DTO.Salesforce.Order>(placed);
            Assert.Equal(Strings.ShippedTo, shipped.ListItems.OfType<OrderConfirmationAddressDetailCellViewModel>().Single().Title);

            // The order's points show in the perks history, whose detail names the order.
            // Order detail's totals row opens the reward info, as the confirmation's does.
            var orderDetail = await app.ShowAsync<TransactionDetailsViewModel, Ralmevik.DTO.Salesforce.Order>(placed);
            shown = app.Dialogs.Shown.Count;
            var totals = orderDetail.ListItems.OfType<OrderSummaryTotalCellViewModel>().Single();
            Assert.True(totals.ShowEstimatedRewards);
            await totals.RewardInfoCommand.ExecuteAsync();
            // The reward info command must show exactly one alert, with the estimated-perks title
            // and text.
            Assert.Equal(new[] { "Alert: " + Strings.EstimatedPoolPerksEarned + " | " + Strings.EstimatedPerksRewardsText }, app.Dialogs.Shown.Skip(shown));

            var perks = await app.ShowAsync<PerksTransactionHistoryListViewModel>();
            await CoreApp.WaitUntilAsync(() => perks.ListItems?.OfType<PerksTransactionCellViewModel>().Any() == true && !perks.IsBusy);
            await perks.ListItems.OfType<PerksTransactionCellViewModel>().First().OnCellSelected();
            var perkDetail = await app.TopAsync<PerkTransactionDetailListViewModel>();
            // The detail of the first perk entry must carry the order number from the history row.
            Assert.Equal(order.TransactionId, perkDetail.ListItems.OfType<PerkTransactionDetailCellViewModel>().Single().OrderNumberValue);
        }

        [Fact]
        public async Task Gift_cards_holding_more_than_a_lowered_total_give_back_the_excess_across_the_cards()
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync("giftholds");
            var baskets = app.Resolve<IBasketService>();
            var product = await app.Resolve<IShopService>().GetProductDetailsByIdAsync("1101");
            // Two of the product are added so the total starts higher; the quantity is lowered to
            // one only after all three payments are in place.
            var basket = await baskets.AddItemToBasketAsync(ProductItem.FromProduct(product, 2));
            // The $12.50 card holds all it has, the $50 card the rest of the total.
            basket = await baskets.CreateBasketPaymentMethodAsync(basket.BasketId, new BasketPaymentInstrumentRequest { PaymentMethodId = PaymentMethodIdEnum.GiftCertificate, GiftCardNumber = "6000100020003001", GiftCardPin = "5678" });
            basket = await baskets.CreateBasketPaymentMethodAsync(basket.BasketId, new BasketPaymentInstrumentRequest { PaymentMethodId = PaymentMethodIdEnum.GiftCertificate, GiftCardNumber = "6000100020003000", GiftCardPin = "1234" });
            basket = await baskets.CreateBasketPaymentMethodAsync(basket.BasketId, new BasketPaymentInstrumentRequest { PaymentMethodId = PaymentMethodIdEnum.CreditCard, PaymentCard = new OrderPaymentCardRequest { Number = "4111111111111111", Holder = "Pat Swimmer", ExpirationMonth = 5, ExpirationYear = DateTime.Today.Year + 2 } });
            var line = basket.ProductItems.Single();
            line.Quantity = 1;
            await baskets.UpdateItemInBasketAsync(basket.BasketId, line, null);
            // A new CheckoutState is set so that the summary opens on empty checkout state.
            app.Resolve<IModelState<CheckoutState>>().State = new CheckoutState();

            var summary = await app.ShowAsync<OrderSummaryViewModel>();
            await CoreApp.WaitUntilAsync(() => summary.ListItems?.Any() == true && !summary.IsBusy);

            // The total fell by more than the smaller card held: that card is let go and the other
            // gives back the rest, so the cards hold the total and no more.
            var held = await baskets.GetCurrentBasketAsync();
            // Only the card numbered 6000100020003000 may remain, and its amount must match the
            // order total to two decimal places.
            var card = Assert.Single(held.GiftCardPayments());
            Assert.Equal("6000100020003000", card.GiftCardNumber);
            Assert.Equal(held.OrderTotal, card.Amount, 2);
        }

        [Fact]
        public void The_iOS_address_row_draws_the_border_of_its_type_pill()
        {
            CoreApp.Start();
            // The cast takes the nib's first top-level object as the cell and fails if that object
            // is another type.
            var cell = (Ralmevik.iOS.Views.Cells.OrderSummaryAddressTableViewCell)UIKit.UINib.FromName("OrderSummaryAddressTableViewCell", null).Instantiate(null, null)[0];
            cell.DataContext = new OrderSummaryAddressCellViewModel(null, Ralmevik.Core.Tools.Enums.CheckoutStep.BillingAddress, null);
            // AddressTypeLabel is not public, so it is read through reflection. The colors are
            // compared by their string form, and a null border color fails the check.
            var label = (UIKit.UILabel)cell.GetType().GetProperty("AddressTypeLabel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(cell);
            Assert.Equal(UIKit.UIColor.Gray.CGColor.ToString(), label.Layer.BorderColor?.ToString());
        }
    }
}
