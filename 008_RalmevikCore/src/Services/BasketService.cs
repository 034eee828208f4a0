/*
 * Implements the basket operations on top of the Salesforce baskets, customer, orders and gift
 * certificate clients, and keeps the session's basket id and cart count in step with the server.
 * Methods that change items or replace the basket pass the returned Basket to
 * StoreSessionBasketInfo, which saves the session to secure storage and publishes the new count
 * over the message hub. GetCurrentBasketAsync finds the session's basket by customer for a
 * signed-in user and by the stored id for a guest, and the add-item methods create a basket first
 * when none exists. Many other methods are single client calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Tools.Messages;
using Ralmevik.SAL;
using Ralmevik.SAL.Salesforce;
using Ralmevik.DTO.Salesforce;
using Ralmevik.DTO.Enums;
using Microsoft.Extensions.Caching.Memory;

namespace Ralmevik.Core.Services
{
    public class BasketService : BaseService, IBasketService
    {
        private readonly ISalesforceApi _salesforceApi;
        private readonly ISecureStorageProvider _secureStorage;
        private readonly ISessionProvider _sessionProvider;
        private readonly IMessageHub _messageHub;
        private readonly ILogger _logger;

        /// <summary>
        /// rootStore and memoryCache are handed straight to BaseService and not kept in this class.
        /// </summary>
        public BasketService(ISalesforceApi salesforceApi, ISessionProvider sessionProvider, ISecureStorageProvider secureStorage, IMessageHub messageHub, ILogger logger, IRootStore rootStore, IMemoryCache memoryCache) : base(rootStore, memoryCache)
        {
            _salesforceApi = salesforceApi;
            _secureStorage = secureStorage;
            _messageHub = messageHub;
            _sessionProvider = sessionProvider;
            _logger = logger;
        }

        #region Payment Method

        public Task<Basket> CreateBasketPaymentMethodAsync(string basketId, BasketPaymentInstrumentRequest body, CancellationToken token = default)
        {
            // A gift certificate payment carries no card, so any card data on the request is
            // dropped; this changes the caller's body object in place.
            if (body.PaymentMethodId == PaymentMethodIdEnum.GiftCertificate)
            {
                body.PaymentCard = null;
            }

            return _salesforceApi.BasketsClient.PostBasketsByIdPaymentInstrumentsAsync(basketId, body, token);
        }

        public Task<Basket> UpdateBasketPaymentMethodAsync(string basketId, string paymentInstrumentId, BasketPaymentInstrumentRequest body, CancellationToken token = default)
        {
            return _salesforceApi.BasketsClient.PatchBasketsByIdPaymentInstrumentsByIdAsync(basketId, paymentInstrumentId, body, token);
        }

        public Task<Basket> UpdateBasketBillingAddressAsync(string basketId, OrderAddress address, bool useAsShipping = false, CancellationToken token = default)
        {
            return _salesforceApi.BasketsClient.PutBasketsByIdBillingAddressAsync(basketId, useAsShipping, null, address, token);
        }

        public Task<Basket> UpdateBasketShippingAddressAsync(string basketId, string shippingAddressId, OrderAddress address, bool useAsBilling, CancellationToken token = default)
        {
            return _salesforceApi.BasketsClient.PutBasketsByIdShipmentsByIdShippingAddressAsync(basketId, shippingAddressId, address, useAsBilling, null, token);
        }

        #endregion Payment Method

        #region Basket

        public async Task<Basket> AddItemToBasketAsync(ProductItem item, CancellationToken token = default)
        {
            // Adding needs at least a guest session, because the new basket id and count are
            // written into that session.
            if (!_sessionProvider.HasSession)
            {
                throw new UnauthorizedException("No session. There must atleast be an active guest session to add to cart!");
            }

            var basket = await GetCurrentBasketAsync();

            if (basket == null)
            {
                // With no current basket, a new one is created and its id saved to the session
                // right away, before the item is posted.
                basket = await CreateBasketAsync(_sessionProvider.Session.CustomerId);
                await StoreSessionBasketInfo(basket);
            }

            // Items added here always ship to an address; store pickup uses
            // AddStorePickupItemToBasketAsync. The response is stored again so the cart count
            // includes the new item.
            basket = await _salesforceApi.BasketsClient.PostBasketsByIdItemsAsync(basket.BasketId, item, DeliveryMethod.ShipToAddress).ConfigureAwait(false);
            await StoreSessionBasketInfo(basket);

            return basket;
        }


        public async Task<Basket> AddStorePickupItemToBasketAsync(ProductItem item, string storeId, CancellationToken token = default)
        {
            if (!_sessionProvider.HasSession)
            {
                throw new UnauthorizedException("No session. There must atleast be an active guest session to add to cart!");
            }

            var basket = await GetCurrentBasketAsync();

            if (basket == null)
            {
                basket = await CreateBasketAsync(_sessionProvider.Session.CustomerId);
                await StoreSessionBasketInfo(basket);
            }

            // Same flow as AddItemToBasketAsync, except the item is posted for pickup at the given
            // store.
            basket = await _salesforceApi.BasketsClient.PostBasketsByIdItemsAsync(basket.BasketId, item, DeliveryMethod.PickUpAtStore, storeId).ConfigureAwait(false);
            await StoreSessionBasketInfo(basket);

            return basket;
        }

        public async Task<Basket> RemoveItemFromBasketAsync(string basketId, string productId, CancellationToken token = default)
        {
            var basket = await _salesforceApi.BasketsClient.DeleteBasketsByIdItemsByIdAsync(basketId, productId, token).ConfigureAwait(false);

            // Removing the last item also deletes the basket on the server; the null then passed
            // to StoreSessionBasketInfo clears the session's basket id and sets the count to 0,
            // and the caller receives null.
            if (basket.ProductItems is null || !basket.ProductItems.Any())
            {
                await _salesforceApi.BasketsClient.DeleteBasketsByIdAsync(basket.BasketId, token);
                basket = null;
            }

            await StoreSessionBasketInfo(basket);

            return basket;
        }

        public async Task<Basket> UpdateItemInBasketAsync(string basketId, ProductItem item, DeliveryMethod? method, string storeId = null, CancellationToken token = default)
        {
            // The line is addressed by item.ItemId, and the whole item is sent along with the
            // optional delivery method and store id. The result is stored so a quantity change
            // updates the cart count.
            var basket = await _salesforceApi.BasketsClient.PatchBasketsByIdItemsByIdAsync(basketId, item.ItemId, item, method, storeId, token).ConfigureAwait(false);
            await StoreSessionBasketInfo(basket);

            return basket;
        }

        public Task<Basket> ApplyCouponCodeAsync(string basketId, CouponItem coupon, CancellationToken token = default)
        {
            return _salesforceApi.BasketsClient.PostBasketsByIdCouponsAsync(basketId, coupon, token);
        }

        public Task<Basket> RemoveCouponCodeAsync(string basketId, CouponItem coupon, CancellationToken token = default)
        {
            // Only the coupon's CouponItemId is used to remove it.
            return _salesforceApi.BasketsClient.DeleteBasketsByIdCouponsByIdAsync(basketId, coupon.CouponItemId, token);
        }

        public Task<ShippingMethodResult> GetBasketShippingMethodsAsync(string basketId, string shipmentId, CancellationToken token = default)
        {
            return _salesforceApi.BasketsClient.GetBasketsByIdShipmentsByIdShippingMethodsAsync(basketId, shipmentId);
        }

        public Task<Basket> UpdateBasketShippingMethodsAsync(string basketId, string shipmentId, ShippingMethod shippingMethod, CancellationToken token = default)
        {
            return _salesforceApi.BasketsClient.PutBasketsByIdShipmentsByIdShippingMethodAsync(basketId, shipmentId, shippingMethod, token);
        }

        /// <summary>
        /// Posts with no basket body, giving an empty basket. On the quota exception, the basket it
        /// names is deleted and creation is tried again by recursion until a post succeeds or a
        /// different exception escapes. The session is not updated here; AddItemToBasketAsync and
        /// AddStorePickupItemToBasketAsync do that themselves.
        /// </summary>
        public async Task<Basket> CreateBasketAsync(string customerId)
        {
            try
            {
                return await _salesforceApi.BasketsClient.PostBasketsAsync(null).ConfigureAwait(false);
            }
            catch (CustomerBasketsQuotaExceededException cbqe)
            {
                await _salesforceApi.BasketsClient.DeleteBasketsByIdAsync(cbqe.BasketId).ConfigureAwait(false);
                return await CreateBasketAsync(customerId);
            }
        }

        /// <summary>
        /// Posts the given basket as the body and saves the result to the session; the merge uses
        /// this to recreate a combined basket. Quota handling matches the other overload, and the
        /// retry reposts the same basket object.
        /// </summary>
        public async Task<Basket> CreateBasketAsync(Basket basket)
        {
            try
            {
                basket = await _salesforceApi.BasketsClient.PostBasketsAsync(basket).ConfigureAwait(false);
                await StoreSessionBasketInfo(basket);

                return basket;
            }
            catch (CustomerBasketsQuotaExceededException cbqe)
            {
                await _salesforceApi.BasketsClient.DeleteBasketsByIdAsync(cbqe.BasketId).ConfigureAwait(false);
                return await CreateBasketAsync(basket);
            }
        }

        /// <summary>
        /// Gets registered/guest basket from Salesforce based on the session. Returns null if the user has no basket.
        /// </summary>
        public async Task<Basket> GetCurrentBasketAsync()
        {
            Basket basket = null;

            if (!_sessionProvider.HasSession)
            {
                return basket;
            }

            var session = _sessionProvider.Session;

            try
            {
                // For a signed-in customer, the first basket in the customer's list is taken and
                // then fetched again by its id. GetBasketByUserId throws BasketNotFoundException
                // for an empty list, which the catch below turns into null. A guest with no stored
                // basket id keeps null without a server call.
                if (_sessionProvider.IsUserLoggedIn)
                {
                    basket = await GetBasketByUserId(session.CustomerId);
                    basket = await GetBasketByBasketId(basket.BasketId);
                }
                else if (!string.IsNullOrWhiteSpace(session.BasketId))
                {
                    basket = await GetBasketByBasketId(session.BasketId);
                }
            }
            catch (BasketNotFoundException)
            {
                basket = null;
            }

            // The session is rewritten on every call, so a basket missing on the server clears the
            // stored id and resets the count to 0.
            await StoreSessionBasketInfo(basket);

            return basket;
        }

        public async Task<bool> MergeOrTransferBasketAsync(Basket guestBasket)
        {
            // Declared outside the try so the catch can return whatever the merge decided before a
            // failure.
            bool basketWasMerged = false;
            try
            {

                Basket currentBasketAccount;

                try
                {
                    currentBasketAccount = await GetCurrentBasketAsync();
                }
                catch (BasketNotFoundException)
                {
                    currentBasketAccount = null;
                }

                // MergeBasket combines the guest basket with the account basket, which may be
                // null, and reports through basketWasMerged whether a merge happened; nothing
                // changes on the server unless it did.
                var mergedBasket = guestBasket.MergeBasket(currentBasketAccount, out basketWasMerged);

                if (basketWasMerged)
                {
                    // The old account basket is deleted before the merged one is created; a failed
                    // delete is only logged, and the merge continues.
                    if (currentBasketAccount != null)
                        await TryDeleteBasketAsync(currentBasketAccount.BasketId);

                    // Flash is cleared and the channel is set to Storefront on the merged basket
                    // before it is posted as a new basket.
                    mergedBasket.Flash = null;
                    mergedBasket.ChannelType = ChannelTypeEnum.Storefront;
                    currentBasketAccount = await CreateBasketAsync(mergedBasket);
                    // CreateBasketAsync(Basket) has already stored this basket, so this second
                    // store publishes the same count again.
                    await StoreSessionBasketInfo(currentBasketAccount);
                }

                return basketWasMerged;

            }
            catch (Exception e)
            {
                // Any failure, including one from creating the merged basket, is logged wrapped in
                // BasketMergeFailedException and not rethrown. The return is false if the failure
                // came before the merge decision and true if it came after.
                _logger.Error(Tools.Enums.ExceptionTag.App, new BasketMergeFailedException(e));
                return basketWasMerged;
            }
        }

        /// <summary>
        /// Exceptions from the delete are logged and swallowed so the calling flow carries on.
        /// </summary>
        private async Task TryDeleteBasketAsync(string basketId)
        {
            try
            {
                await _salesforceApi.BasketsClient.DeleteBasketsByIdAsync(basketId);
            }
            catch (Exception e)
            {
                _logger.Error(e);
            }

        }

        private Task<Basket> GetBasketByBasketId(string basketId)
        {
            return _salesforceApi.BasketsClient.GetBasketsByIdAsync(basketId);
        }

        private async Task<Basket> GetBasketByUserId(string userId)
        {
            var result = await _salesforceApi.CustomerClient.GetBasketsAsync(userId).ConfigureAwait(false);

            if (result.Baskets is null || !result.Baskets.Any())
            {
                throw new BasketNotFoundException($"No basket found for customer");
            }

            // Only the first basket in the customer's list is used; any others are ignored.
            return result.Baskets[0];
        }

        /// <summary>
        /// Writes the basket id and the summed item quantity into the session, saves the session
        /// under the key "Session" (from nameof), then publishes the count. A null basket or one
        /// without items gives 0; for example, items with quantities 2 and 3 give 5.
        /// </summary>
        private async Task StoreSessionBasketInfo(Basket basket)
        {
            var session = _sessionProvider.Session;
            session.BasketId = basket?.BasketId;
            session.CartCount = basket?.ProductItems?.Sum(p => (int)p.Quantity) ?? 0;
            await _secureStorage.StoreAsync(nameof(_sessionProvider.Session), session);

            // The badge shows the same summed quantity.
            _messageHub.Publish(new Tools.Messages.UpdateCartCountMessage(this, session.CartCount));
        }

        public Task<Basket> UpdateBasketCustomerEmailAsync(string basketId, CustomerInfo customerInfo, CancellationToken token = default)
        {
            return _salesforceApi.BasketsClient.PutBasketsByIdCustomerAsync(basketId, customerInfo, token);
        }

        public Task<Order> PlaceOrderAsync(Basket basket, CancellationToken token = default)
        {
            // The basket goes straight to the orders client; the session's basket id and count are
            // not touched here.
            return _salesforceApi.OrdersClient.PostOrderAsync(basket, token);
        }

        public Task ClearBasketAsync(CancellationToken token = default)
        {
            // Only local state is reset: the session loses its basket id and the badge drops to 0,
            // while the server basket remains.
            return StoreSessionBasketInfo(null);
        }

        public Task<Basket> RemovePaymentMethodAsync(string basketId, string paymentInstrumentId, CancellationToken token = default)
        {
            return _salesforceApi.BasketsClient.DeleteBasketsByIdPaymentInstrumentsByIdAsync(basketId, paymentInstrumentId);
        }

        public async Task RemovePaymentMethodOnLoginAsync(CancellationToken token = default)
        {
            try
            {
                // Uses the customer's first basket directly rather than GetCurrentBasketAsync, so
                // the session is not rewritten.
                var basket = await GetBasketByUserId(_sessionProvider.Session.CustomerId).ConfigureAwait(false);

                // Instruments are removed one call at a time, and only when HasValidPayment
                // reports a payment; a customer with no basket is skipped by the empty catch.
                if (basket.HasValidPayment())
                {
                    foreach (var paymentInstrument in basket.PaymentInstruments)
                    {
                        await RemovePaymentMethodAsync(basket.BasketId, paymentInstrument.PaymentInstrumentId, token).ConfigureAwait(false);
                    }
                }
            }
            catch (BasketNotFoundException)
            {
            }
        }

        public async Task<Basket> ApplyPerksAsync(IEnumerable<string> codes, CancellationToken token = default)
        {
            // The customer's first basket is fetched, its perk codes are replaced with the given
            // ones, and the whole basket is patched back; with no basket, BasketNotFoundException
            // reaches the caller.
            Basket basket = await GetBasketByUserId(_sessionProvider.Session.CustomerId).ConfigureAwait(false);

            basket.PerkCouponCodes = codes;

            return await _salesforceApi.BasketsClient.PatchBasketsByIdAsync(basket, token).ConfigureAwait(false);
        }

        public async Task<Basket> RemovePerksAsync(CancellationToken token = default)
        {
            Basket basket = await GetBasketByUserId(_sessionProvider.Session.CustomerId).ConfigureAwait(false);

            // An empty list rather than null is sent, so the patch carries an explicit empty set
            // of perk codes.
            basket.PerkCouponCodes = new List<string>();

            return await _salesforceApi.BasketsClient.PatchBasketsByIdAsync(basket, token).ConfigureAwait(false);
        }

        public Task<ClutchGiftCertificate> GetGiftCertificateDetails(string gcCode, string gcPin, CancellationToken token = default)
        {
            return _salesforceApi.GiftCertificateClient.PostAsync(gcCode, gcPin, token);
        }

        public async Task<Basket> UpdatePickupPersonAsync(string firstName, string lastName, string phone, string email, CancellationToken token = default)
        {
            // Expects a current basket. The same contact is written to both the authorized pickup
            // person fields and the store pickup person fields before the basket is patched.
            Basket basket = await GetCurrentBasketAsync();

            basket.AuthorizedPickupPersonPhone = phone;
            basket.AuthorizedPickupPersonFirstName = firstName;
            basket.AuthorizedPickupPersonLastName = lastName;
            basket.AuthorizedPickupPersonEmail = email;
            basket.StorePickupPersonPhone = phone;
            basket.StorePickupPersonFirstName = firstName;
            basket.StorePickupPersonLastName = lastName;
            basket.StorePickupPersonEmail = email;

            return await _salesforceApi.BasketsClient.PatchBasketsByIdAsync(basket, token);
        }

        public Task<Basket> ClearPickupPersonAsync(CancellationToken token = default)
        {
            // Clearing sends empty strings rather than nulls through the same update path.
            return UpdatePickupPersonAsync(string.Empty, string.Empty, string.Empty, string.Empty, token);
        }

        #endregion Basket

        public Task<Basket> UpdateShipmentContactAsync(string basketId, string firstName, string lastName, string phone, Shipment shipment, CancellationToken token = default)
        {
            // A shipment without an address gets a new one defaulted to the US, so the name and
            // phone have somewhere to go; the caller's shipment object is changed in place.
            if (shipment.ShippingAddress is null)
            {
                shipment.ShippingAddress = new OrderAddress {
                    CountryCode = CountryCodeEnum.US
                };
            }

            shipment.ShippingAddress.FirstName = firstName;
            shipment.ShippingAddress.LastName = lastName;
            shipment.ShippingAddress.Phone = phone;

            return _salesforceApi.BasketsClient.PatchBasketsByIdShipmentsByIdAsync(basketId, shipment.ShipmentId, shipment, token);
        }

        public async Task DeleteBasketAsync(string basketId, CancellationToken token = default)
        {
            // Deletes on the server first, then clears the session id and count; if the delete
            // throws, the session is left unchanged.
            await _salesforceApi.BasketsClient.DeleteBasketsByIdAsync(basketId, token);
            await StoreSessionBasketInfo(null);
        }
    }
}
