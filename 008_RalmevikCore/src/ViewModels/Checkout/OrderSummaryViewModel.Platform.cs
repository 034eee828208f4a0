using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Models;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Strings = Ralmevik.Core.Tools.Strings;

namespace Ralmevik.Core.ViewModels.Checkout
{
    /// <summary>
    /// What the iOS order summary binds and calls beside the summary itself: the device wallet
    /// token handed over by the view, and the Affirm checkout, both read off the basket the
    /// summary holds.
    /// </summary>
    public partial class OrderSummaryViewModel
    {
        private readonly MvxInteraction<PlatformPaymentAffirmAuthorizationArgs> _authorizeAffirmPayInteraction = new MvxInteraction<PlatformPaymentAffirmAuthorizationArgs>();
        private PlatformPaymentAuthorizationArgs _pendingPlatformAuthorization;
        private MvxCommand _authorizeAffirmCommand;
        private MvxAsyncCommand<BrowseProductCategoryOptions> _browseProductCategoryCommand;

        public IMvxInteraction<PlatformPaymentAffirmAuthorizationArgs> AuthorizeAffirmPayInteraction => _authorizeAffirmPayInteraction;

        public IMvxCommand AuthorizeAffirmCommand
            => _authorizeAffirmCommand ?? (_authorizeAffirmCommand = new MvxCommand(() =>
            {
                InitializeAffirmPaymentWithCardCheckout();
                // The Affirm pages answer through the view's Affirm delegate, not through the args.
                _authorizeAffirmPayInteraction.Raise(new PlatformPaymentAffirmAuthorizationArgs(null));
            }));

        /// <summary>Affirm is offered when the basket is paid with Affirm.</summary>
        public bool IsAvailable => Basket?.GetAffirmPaymentMethod() != null;

        /// <summary>The lowest monthly payment over twelve months of the order total, while Affirm is offered.</summary>
        public string AffirmMonthlyPayment => IsAvailable ? string.Format(Strings.PayAsLow, (Basket.OrderTotal / 12).ToString("F")) : null;

        /// <summary>A digital order's Affirm button is narrower (0 keeps the button's own width).</summary>
        public int AffirmCustomWidth => DigitalOrder ? 200 : 0;

        /// <summary>An order with nothing to ship and nothing to pick up.</summary>
        public bool DigitalOrder => Basket != null && !Basket.HasShipItems() && !Basket.HasStorePickupItems();

        public AffirmCheckout AffirmCheckout { get; private set; }

        public IAffirmHelperService AffirmHelperService => Mvx.IoCProvider.TryResolve<IAffirmHelperService>(out var service) ? service : null;

        public HttpErrorResponse HttpErrorResponse { get; private set; }

        public bool? IsSuccessOrder { get; private set; }

        public BrowseProductCategoryOptions CategoryOptions { get; set; }

        public IMvxAsyncCommand GoToCartCommand => BackCommand;

        public IMvxAsyncCommand<BrowseProductCategoryOptions> BrowseProductCategoryCommand
            => _browseProductCategoryCommand ?? (_browseProductCategoryCommand = new MvxAsyncCommand<BrowseProductCategoryOptions>(async options =>
            {
                CategoryOptions = options;
                if (options.IsPop)
                    await NavigationService.Close(this);
                await NavigationService.Navigate<ProductsListViewModel, ProductSearchParamter>(ProductSearchParamter.QuerySearch(options.CategoryName));
            }));

        public Task GoBack() => BackCommand.ExecuteAsync();

        /// <summary>
        /// Brings the cart count up to date with the basket the summary holds; the summary itself is
        /// reloaded as the view appears.
        /// </summary>
        public Task UpdateCart()
        {
            if (Basket?.ProductItems != null)
                CartItemCount = (int)Basket.ProductItems.Sum(x => x.Quantity);
            return Task.CompletedTask;
        }

        public void MarkOrderSummaryViewed()
            => AnalyticsService.TrackEvent("order_summary_viewed", new Dictionary<string, string> { { "payment_method", IsAvailable ? "affirm" : "apple_pay" } });

        private void OnAuthorizePaymentRequested(object sender, MvxValueEventArgs<PlatformPaymentAuthorizationArgs> e)
        {
            _pendingPlatformAuthorization = e.Value;
            e.Value.NeedsShippingInfo = Basket?.HasShipItems() == true;
            IsSuccessOrder = null;
        }

        /// <summary>
        /// Hands the wallet token the view received to the order being placed, which waits for it.
        /// </summary>
        public Task PlaceOrderWithApplePay(OrderPaymentCardRequest request)
        {
            var pending = _pendingPlatformAuthorization;
            _pendingPlatformAuthorization = null;
            if (pending == null || request == null)
                return Task.CompletedTask;

            IsSuccessOrder = true;
            pending.OnPlatformAuthorizationResult(new DevicePaymentToken
            {
                TransactionIdentifier = request.TransactionId,
                PaymentData = new PaymentData
                {
                    Data = request.PaymentDetail?.Data,
                    Signature = request.Signature,
                    Header = new Header { KeyHash = request.PaymentDetail?.Visa?.PublicKeyHash, TransactionId = request.TransactionId },
                },
                PaymentMethod = new Ralmevik.Core.Models.PaymentMethod { DisplayName = request.PaymentMethod, Network = request.TokenPaymentNetwork },
            });
            return Task.CompletedTask;
        }

        public void ResetOnFailedPlaceOrder()
        {
            HttpErrorResponse = null;
            IsSuccessOrder = null;
            _checkoutState.State.Basket = null;
        }

        public void ShowPaymentError(string message)
            => UserDialogs.Alert(message, Strings.Oops_Server);

        /// <summary>
        /// Starts an Affirm checkout for the basket's Affirm payment. This version's basket carries
        /// no Affirm checkout page, so the URL stays empty and no page opens.
        /// </summary>
        public void InitializeAffirmPaymentWithCardCheckout()
        {
            var affirmPayment = Basket?.GetAffirmPaymentMethod();
            AffirmCheckout = affirmPayment == null ? null : new AffirmCheckout
            {
                Checkout = new AffirmCheckoutDetails { Id = affirmPayment.PaymentInstrumentId, CheckoutUrl = null },
            };
        }

        /// <summary>Reads the basket again before the Affirm order is placed.</summary>
        public async Task LoadReceipt()
        {
            _checkoutState.State.Basket = await BasketService.GetCurrentBasketAsync();
        }

        /// <summary>
        /// Places the order paid with the Affirm checkout the shopper confirmed: the token goes with
        /// the basket's Affirm payment.
        /// </summary>
        public Task PlaceOrderWithAffirm(string checkoutToken)
        {
            var affirmPayment = Basket?.GetAffirmPaymentMethod();
            if (affirmPayment == null)
                return Task.CompletedTask;

            _checkoutState.State.SelectedPayment = OrderPaymentInstrumentRequest.FromOrderPaymentInstrument(affirmPayment);
            _checkoutState.State.SelectedPayment.TransactionId = checkoutToken;
            return PlaceOrderButtonCommand.ExecuteAsync();
        }
    }
}
