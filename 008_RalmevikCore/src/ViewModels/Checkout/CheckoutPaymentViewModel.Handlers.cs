using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Routing;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Checkout {
    /// <summary>
    /// The command handlers and cell lists CheckoutPaymentViewModel's commands name, written from
    /// their names and call sites over the tree's checkout flow (cart, order summary, login,
    /// add-payment and PayPal web view).
    /// </summary>
    public partial class CheckoutPaymentViewModel {
        /// <summary>The cell list the table shows; cleared on every appearance.</summary>
        private readonly CheckoutItemsView _itemsCollectionView = new CheckoutItemsView();
        private List<BaseCellViewModel> defaultItems = new List<BaseCellViewModel>();
        private List<CreditCardExpandableCellViewModel> creditCardExpandableCellView = new List<CreditCardExpandableCellViewModel>();
        private CustomerPaymentInstrument logo;

        private double _couponCode;
        /// <summary>The club reward the full-rewards coupon stands for.</summary>
        public double CouponCode {
            get => _couponCode;
            set => SetProperty(ref _couponCode, value);
        }

        private class CheckoutItemsView {
            public IEnumerable<BaseCellViewModel> ItemsSource { get; set; }
        }

        /// <summary>An anonymous user only sees the sign-in / join row.</summary>
        private void GetLoginStatusCell() {
            ListItems = new System.Collections.ObjectModel.ObservableCollection<BaseCellViewModel>(
                new BaseCellViewModel[] { new SecureCheckoutButtonCellViewModel(LoginCommand, false, SignInButtonCommand, JoinButtonCommand) });
        }

        /// <summary>
        /// The full-rewards coupon is only worth keeping while there is a club reward to spend:
        /// with none left it is taken off the basket.
        /// </summary>
        private async void CheckCode() {
            if (CouponCode > 0 || Basket?.CouponItems == null) {
                return;
            }
            var coupon = Basket.CouponItems.FirstOrDefault(p => !p.IsBound && string.Equals(p.Code, Settings.ApplyFullRewardsPoints, StringComparison.OrdinalIgnoreCase));
            if (coupon != null) {
                _checkoutState.State.Basket = await BasketService.RemoveCouponCodeAsync(Basket.BasketId, coupon);
            }
        }

        private Task CheckoutClickAction() => NavigationService.Navigate<OrderSummaryViewModel>();

        private async Task StartShoppingClickActionAsync() {
            await NavigationService.ChangePresentation(new CloseModalPresentationHint());
            await NavigationService.Navigate<ShopTabViewModel>();
        }

        private Task LoginClickAction() => NavigationService.Navigate<CheckoutLoginViewModel>();

        private Task SignInButtonClick() => LoginClickAction();

        private Task JoinButtonClick() => LoginClickAction();

        private Task CloseCartClickAction() => NavigationService.Close(this);

        private Task RewardsInfoClickAction() => NavigationService.Navigate<CheckoutRewardsListViewModel>();

        private Task AddressAptLabelClick() {
            _showGuestAddressAptEntry = true;
            return Task.CompletedTask;
        }

        private Task GuestAdditionalPickupInfoClickActionAsync() {
            _showGuestAdditionalPickupView = !_showGuestAdditionalPickupView;
            return Task.CompletedTask;
        }

        /// <summary>Redeems the rewards by applying the full-rewards coupon to the basket.</summary>
        private async Task PoolRedeemClickAction() {
            UserDialogs.ShowLoading();
            try {
                _checkoutState.State.Basket = await BasketService.ApplyCouponCodeAsync(Basket.BasketId, new CouponItem { Code = Settings.ApplyFullRewardsPoints });
                CanRedeem = false;
            }
            finally {
                UserDialogs.HideLoading();
            }
        }

        private Task ABHRedeemClickAction() => NavigationService.Navigate<AddNewGiftCardViewModel>();

        private Task NonABHRedeemClickAction() => NavigationService.Navigate<AddNewGiftCardViewModel>();

        private Task ABHDetailsCommandClickAction() {
            IsABHGiftCardDetailsShown = !IsABHGiftCardDetailsShown;
            return Task.CompletedTask;
        }

        private Task NonABHDetailsCommandClickAction() {
            IsNonABHGiftCardDetailsShown = !IsNonABHGiftCardDetailsShown;
            return Task.CompletedTask;
        }

        private Task ShowRedeemGiftCellViewClick() {
            showRedeemGiftCellView = !showRedeemGiftCellView;
            return Task.CompletedTask;
        }

        /// <summary>Drops the edit entries of the card being edited.</summary>
        private Task EditCreditCardDismiss() {
            RemoveEntries();
            return Task.CompletedTask;
        }

        /// <summary>Edits the card through the add-payment screen.</summary>
        private Task EditCreditCardUpdate() => NavigationService.Navigate<CheckoutAddPaymentMethodViewModel>();

        private Task BackClickAction() => NavigationService.Close(this);

        /// <summary>Captures the PayPal order the buyer approved, then reviews the order.</summary>
        private async Task PaypalAuthorizeOrderClickAction() {
            if (string.IsNullOrEmpty(PayPalOrderAuthorizedId)) {
                return;
            }
            _payPaldotService ??= MvvmCross.Mvx.IoCProvider.Resolve<PayPalApiService>();
            PayPalApiResponseData = await _payPaldotService.CaptureOrder(PayPalOrderAuthorizedId);
            await CheckoutClickAction();
        }

        /// <summary>Creates the PayPal order and lets the buyer approve it in the web view.</summary>
        private async Task PayPalCheckoutAsync() {
            _payPaldotService ??= MvvmCross.Mvx.IoCProvider.Resolve<PayPalApiService>();
            var (orderId, approvalUrl, _) = await _payPaldotService.CreateOrder(_checkoutState, Basket?.Currency ?? "USD");
            PayPalOrderAuthorizedId = orderId;
            await NavigationService.Navigate<WebViewViewModel, WebViewNavigationParams>(new WebViewNavigationParams {
                Parameters = new List<string> { approvalUrl },
                CompletionCallback = order => { PayPalApiResponseData = order; return CheckoutClickAction(); }
            });
        }

        private Task CheckoutVisibilityClickAction() {
            AnchorViewVisible = true;
            return Task.CompletedTask;
        }

        /// <summary>A tapped saved card expands (or collapses); the header collapses the cards.</summary>
        private Task HandleItemSelectedAction(BaseCellViewModel item) {
            if (item is CreditCardExpandableCellViewModel card) {
                selectedCreditCardExpandableCellView = card;
                addEditCreditEntries(creditCardExpandableCellView.IndexOf(card), card);
            }
            else if (item is CreditCardHeaderCellViewModel) {
                RemoveEntries();
            }
            return Task.CompletedTask;
        }
    }
}
