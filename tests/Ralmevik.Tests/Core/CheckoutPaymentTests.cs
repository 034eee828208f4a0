/*
 * Tests the checkout payment view model's device-payment and gift-card paths. The payment tests
 * share one setup helper, which signs in a fresh customer, fills the cart and opens the payment
 * screen with its totals worked out. They then drive authorization either through the view model
 * or through the iOS controller's PassKit callback. The card and gift-card tests build their cell
 * view models directly, without navigation, and read the visibility, enablement and message
 * properties the cells set.
 */
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// The checkout payment screen's device payment step: the sheet's totals come from the basket,
    /// an authorized payment goes on to the order summary, a cancelled one stays.
    /// </summary>
    [Collection("Backend")]
    public class CheckoutPaymentTests
    {
        /// <summary>
        /// Each call registers a new customer under the given name prefix, so each test works on
        /// its own basket. The cart must report that it can check out before the payment screen
        /// opens. ViewAppearing is called by hand because no view runs the lifecycle.
        /// CalculateOrderSummary runs only after Basket has loaded, so the price properties are
        /// filled before the caller reads them.
        /// </summary>
        private static async Task<(CoreApp app, CheckoutPaymentViewModel payment)> PaymentScreenAsync(string name)
        {
            var app = CoreApp.Start();
            await app.SignedInCustomerAsync(name);
            var detail = await app.ShowAsync<ProductDetailViewModel, ProductDetailParameter>(new ProductDetailParameter { ProductId = "1101" });
            await detail.AddToCartCommand.ExecuteAsync();
            // The cart starts the checkout state the payment screen reads.
            var cart = await app.ShowAsync<CartViewModel>();
            await CoreApp.WaitUntilAsync(() => cart.CanCheckOut && !cart.IsBusy);

            var payment = await app.ShowAsync<CheckoutPaymentViewModel, CheckoutStep>(CheckoutStep.PaymentMethod);
            payment.ViewAppearing();
            await CoreApp.WaitUntilAsync(() => payment.Basket != null);
            await payment.CalculateOrderSummary();
            return (app, payment);
        }

        [Fact]
        public async Task An_authorized_device_payment_goes_on_to_the_order_summary_with_the_basket_totals()
        {
            var (app, payment) = await PaymentScreenAsync("devicepay");

            var basket = payment.Basket;
            Assert.Equal((decimal)basket.ProductSubTotal, payment.PriceSubTotal);
            // PriceTotal is the order total rounded to cents, so a basket total of 27.4935 is
            // expected as 27.49; the subtotal is compared unrounded.
            Assert.Equal(System.Math.Round((decimal)basket.OrderTotal, 2), payment.PriceTotal);
            Assert.Equal("Subtotal", payment.PaymentLineItems.First().Name);

            // Authorizing alone must move the flow on: the summary is awaited as the top screen,
            // and the basket must then carry an instrument with the device-payment method id.
            payment.AuthorizePayment(new DevicePaymentData { DisplayName = "Visa 1111", IsCreditCard = true });

            var summary = await app.TopAsync<OrderSummaryViewModel>();
            // The summary shows the device payment the step put on the basket.
            await CoreApp.WaitUntilAsync(() => summary.ListItems?.Any() == true && !summary.IsBusy);
            Assert.Contains(payment.Basket.PaymentInstruments, p => p.PaymentMethodId == PaymentMethodIdEnum.ApplePay);
            Assert.NotNull(payment.LastAuthorizedPayment);
        }

        [Fact]
        public async Task The_iOS_payment_sheet_hands_on_the_wallet_token_it_was_given()
        {
            var (app, payment) = await PaymentScreenAsync("devicetoken");
            var controller = new Ralmevik.iOS.Views.Checkout.CheckoutPaymentViewController { ViewModel = payment };
            // A PKPayment is filled by the device; its properties have no public setters.
            var token = new PassKit.PKPaymentToken();
            // The token's payment data is a JSON wallet payload. The test later looks for its
            // signature and header key-hash values, unchanged, in the data the view model kept.
            typeof(PassKit.PKPaymentToken).GetProperty("PaymentData").SetValue(token, Foundation.NSData.FromString("{\"version\":\"EC_v1\",\"data\":\"ZW5j\",\"signature\":\"c2ln\",\"header\":{\"publicKeyHash\":\"aGFzaA==\",\"transactionId\":\"t-1\"}}"));
            typeof(PassKit.PKPaymentToken).GetProperty("PaymentMethod").SetValue(token, new PassKit.PKPaymentMethod());
            var device = new PassKit.PKPayment();
            typeof(PassKit.PKPayment).GetProperty("Token").SetValue(device, token);

            // The completion handler does nothing, so the assertions check only what the
            // controller handed to the view model and that the flow moved on to the summary.
            controller.DidAuthorizePayment(null, device, _ => { });

            var json = Newtonsoft.Json.JsonConvert.SerializeObject(payment.LastAuthorizedPayment.Data);
            Assert.Contains("\"signature\":\"c2ln\"", json);
            Assert.Contains("\"publicKeyHash\":\"aGFzaA==\"", json);
            await app.TopAsync<OrderSummaryViewModel>();
        }

        [Fact]
        public async Task A_cancelled_device_payment_stays_on_the_payment_screen()
        {
            var (app, payment) = await PaymentScreenAsync("devicecancel");

            // The error is seeded before NoticeToProceed so the call sees a cancelled
            // authorization; GetValueOrDefault passes zero if no total was worked out.
            payment.AuthorizationErrors.Add("CANCELLED");
            payment.NoticeToProceed(ReferenceType.ApplePay, payment.PriceTotal.GetValueOrDefault());

            // A fixed pause is used because the test checks that nothing happens: after it, the
            // payment screen must still be on top and the error list must be empty.
            await Task.Delay(300);
            Assert.Same(payment, app.Presenter.Top);
            Assert.Empty(payment.AuthorizationErrors);
        }

        [Fact]
        public async Task Edit_on_a_saved_card_shows_its_security_code_entry()
        {
            var app = CoreApp.Start();
            var instrument = new CustomerPaymentInstrument
            {
                PaymentInstrumentId = "saved-1", SecurityCode = "123",
                PaymentCard = new PaymentCard { CardType = CreditCardType.Visa, MaskedNumber = "************1111", NumberLastDigits = "1111", ExpirationMonth = 5, ExpirationYear = System.DateTime.Today.Year + 2 }
            };
            // The cell is built with no-op callbacks and a predicate that always answers true, so
            // only the cell's own state changes are observed.
            var card = new CreditCardExpandableCellViewModel(app.Resolve<IAggregatedServices>(), instrument,
                _ => Task.CompletedTask, _ => Task.CompletedTask, _ => true, true, "$10.00", () => Task.CompletedTask);

            await card.EditButtonCommand.ExecuteAsync();
            await Task.Delay(200);

            Assert.True(card.ShowCVVViewVisibilty);
            Assert.False(card.ShowEditViewVisibilty);
        }

        [Fact]
        public void A_gift_card_amount_cleared_after_its_balance_is_shown_leaves_apply_off()
        {
            // The balance is shown after an amount was typed; clearing the amount and raising
            // TextChanged must turn Apply off again.
            var cell = new RedeemGiftCardCellViewModel(null, null) { InputType = TextInputType.Decimal, CardNumber = "6000100020003000", CardPin = "1234", CardAmount = "25" };
            cell.ShowCardBalance(60, null, 40);

            cell.CardAmount = "";
            cell.TextChanged();

            Assert.False(cell.ApplyButtonEnabled);
        }

        [Fact]
        public void A_gift_card_balance_checked_before_an_amount_is_entered_shows_the_balance()
        {
            var cell = new RedeemGiftCardCellViewModel(null, null) { InputType = TextInputType.Decimal, CardNumber = "6000100020003000", CardPin = "1234" };
            // With no amount typed, the balance is formatted as dollars with two decimals and the
            // cell stays disabled.
            cell.ShowCardBalance(60, null, 40);

            Assert.Equal("$60.00", cell.Balance);
            Assert.False(cell.IsEnabled);
        }

        [Theory]
        [InlineData(60.5, "75", "$60.50")]
        [InlineData(1000, "1025", "$1000.00")]
        public void A_gift_card_amount_above_the_balance_names_the_balance_in_dollars_and_cents(double balance, string amount, string shown)
        {
            // Each row traces a balance through the formatting: 60.5 shows as $60.50 and 1000 as
            // $1000.00, with no thousands separator, at the end of the over-balance message.
            var cell = new RedeemGiftCardCellViewModel(null, null) { InputType = TextInputType.Decimal, CardNumber = "6000100020003000", CardPin = "1234", CardAmount = amount };
            cell.ShowCardBalance(balance, null, 2000);

            cell.TextChanged();

            Assert.EndsWith("is more than the available balance of " + shown, cell.ErrorRedeemMessage);
        }
    }
}
