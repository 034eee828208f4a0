/*
 * Answers checkout questions about a Basket from its Flash entries, product items, shipments,
 * payment instruments and coupons, computes discount and gift card amounts, and merges a local
 * basket into a remote one. Most validity checks look first for a Flash entry of a given Type,
 * matched without regard to case, and fail if one is found; only then do they check the field
 * itself. HasShipItemsOnly and HasStorePickupItemsOnly sort the basket by the DeliveryMethod of
 * its product items, and a null method counts as ship-to-address. Those two checks decide which
 * rules IsCompleteBasket and HasValidShippingAddress apply. The gift card amounts all build on
 * SumGiftCardAmounts, and MergeBasket changes both baskets it is given.
 */
using Ralmevik.Core.Models;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralmevik.Core.Tools.Extensions
{
    public static class BasketExtension
    {
        /// <summary>
        /// A null basket, a null Flash list or a null Type gives no match here, so the result is an
        /// empty list rather than null.
        /// </summary>
        public static IEnumerable<FlashDetails> GetOutOfStockItems(this Basket basket)
        {
            return basket?.Flash?.Where(x => x.Type?.Equals("ProductItemNotAvailable", StringComparison.InvariantCultureIgnoreCase) ?? false)
                ?.Select(x => x.Details) ?? new List<FlashDetails>();
        }

        /// <summary>
        /// Either Flash type makes the address invalid whatever BillingAddress holds; with neither
        /// present, a non-null BillingAddress is enough.
        /// </summary>
        public static bool HasValidBillingAddress(this Basket basket)
        {
            var missedField = basket.Flash?.Where(x => x.Type.Equals("BillingAddressRequired", StringComparison.InvariantCultureIgnoreCase))
                .FirstOrDefault();
            if (missedField != null)
            {
                return false;
            }

            var invalidField = basket.Flash?.Where(x => x.Type.Equals("InvalidBillingAddress", StringComparison.InvariantCultureIgnoreCase))
                .FirstOrDefault();
            if (invalidField != null)
            {
                return false;
            }

            return basket.BillingAddress != null;
        }

        /// <summary>
        /// Any shipping Flash fails at once. Each sub-check only applies in its own single-mode
        /// basket and passes otherwise, so a mixed basket with no shipping Flash is valid whatever
        /// its shipments hold.
        /// </summary>
        public static bool HasValidShippingAddress(this Basket basket)
        {
            if (basket.HasShippingFlash())
            {
                return false;
            }

            return basket.HasValidShipToAddress() && basket.HasValidShipToStoreAddress();
        }

        /// <summary>
        /// Returns true if a ShippingAddressRequired or an InvalidShippingAddress entry is present;
        /// a null Flash list gives false.
        /// </summary>
        public static bool HasShippingFlash(this Basket basket)
        {
            var missedField = basket.Flash?.Where(x => x.Type.Equals("ShippingAddressRequired", StringComparison.InvariantCultureIgnoreCase))
                .FirstOrDefault();
            if (missedField != null)
            {
                return true;
            }

            var invalidField = basket.Flash?.Where(x => x.Type.Equals("InvalidShippingAddress", StringComparison.InvariantCultureIgnoreCase))
                .FirstOrDefault();
            if (invalidField != null)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// In a basket of ship items only, this needs just one shipment whose delivery method is
        /// null or ShipToAddress; the address on that shipment is not inspected.
        /// </summary>
        private static bool HasValidShipToAddress(this Basket basket)
        {
            if (basket.HasShipItemsOnly())
            {
                var shippingAddress = basket.Shipments?.FirstOrDefault(x => x.DeliveryMethod == null || x.DeliveryMethod == DeliveryMethod.ShipToAddress);
                return shippingAddress != null;
            }

            return true;
        }

        /// <summary>
        /// In a pickup-only basket, this needs just one PickUpAtStore or ShipToStore shipment; the
        /// contact details are checked by GetStorePickupContact, not here.
        /// </summary>
        private static bool HasValidShipToStoreAddress(this Basket basket)
        {
            if (basket.HasStorePickupItemsOnly())
            {
                var contact = basket.Shipments?.FirstOrDefault(x => x.DeliveryMethod == DeliveryMethod.PickUpAtStore || x.DeliveryMethod == DeliveryMethod.ShipToStore);
                return contact != null;
            }

            return true;
        }

        /// <summary>
        /// Only the first shipment's ShippingMethod is looked at, even when the basket has several
        /// shipments.
        /// </summary>
        public static bool HasValidShippingMethod(this Basket basket)
        {
            var missedField = basket.Flash?.Where(x => x.Type.Equals("ShippingMethodRequired", StringComparison.InvariantCultureIgnoreCase))
                .FirstOrDefault();
            if (missedField == null)
            {
                return basket.Shipments?.FirstOrDefault()?.ShippingMethod != null;
            }

            return false;
        }

        /// <summary>
        /// With no PaymentMethodRequired entry, at least one payment instrument of any kind is
        /// needed.
        /// </summary>
        public static bool HasValidPayment(this Basket basket)
        {
            var missedField = basket.Flash?.Where(x => x.Type.Equals("PaymentMethodRequired", StringComparison.InvariantCultureIgnoreCase))
                .FirstOrDefault();
            if (missedField != null)
            {
                return false;
            }

            return basket.PaymentInstruments != null && basket.PaymentInstruments.Count > 0;
        }

        /// <summary>
        /// A single store shipment that has no address, or that lacks a first name, last name or
        /// phone, makes the whole result null. If several store shipments pass, the last one in the
        /// list supplies the contact. With no store shipment at all, the result is also null.
        /// </summary>
        public static Contact GetStorePickupContact(this Basket basket)
        {
            Shipment shipment = null;

            foreach (var item in basket.Shipments)
            {
                if (item.DeliveryMethod != DeliveryMethod.ShipToStore && item.DeliveryMethod != DeliveryMethod.PickUpAtStore)
                {
                    continue;
                }

                if (item.ShippingAddress == null)
                {
                    return null;
                }

                if (string.IsNullOrEmpty(item.ShippingAddress.FirstName) || string.IsNullOrEmpty(item.ShippingAddress.LastName) || string.IsNullOrEmpty(item.ShippingAddress.Phone))
                {
                    return null;
                }

                shipment = item;
            }

            return shipment != null ? new Contact { FirstName = shipment.ShippingAddress.FirstName, LastName = shipment.ShippingAddress.LastName, Phone = shipment.ShippingAddress.Phone } : null;
        }

        /// <summary>
        /// A ship-only basket needs billing, shipping and payment. A pickup-only basket swaps the
        /// shipping check for a pickup contact. A mixed basket needs all four. An empty
        /// ProductItems list counts as ship-only, so it takes the first branch; a null ProductItems
        /// list matches neither mode and takes the last branch.
        /// </summary>
        public static bool IsCompleteBasket(this Basket basket)
        {
            if (basket.HasShipItemsOnly())
            {
                return basket.HasValidBillingAddress() && basket.HasValidShippingAddress() &&
                       basket.HasValidPayment();
            }
            else if (basket.HasStorePickupItemsOnly())
            {
                return basket.HasValidBillingAddress()
                        && basket.GetStorePickupContact() != null
                        && basket.HasValidPayment();
            }
            return basket.HasValidBillingAddress() && basket.HasValidShippingAddress() &&
                basket.HasValidPayment() && basket.GetStorePickupContact() != null;
        }

        /// <summary>
        /// Returns true as soon as one ShippingRestriction entry exists, whatever its details say.
        /// </summary>
        public static bool HasShippingRestrictions(this Basket basket)
        {
            var missedField = basket.Flash?.Where(x => x.Type.Equals("ShippingRestriction", StringComparison.InvariantCultureIgnoreCase))
                .FirstOrDefault();
            if (missedField != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Flash entries whose ProductId is blank are left out. Each basket item whose product is
        /// restricted is returned, whatever its delivery method. For example, a restriction on P1
        /// with items A (P1, ship), B (P1, pickup) and C (P2) gives [A, B].
        /// </summary>
        public static List<string> GetItemIdsForRestrictedProducts(this Basket basket)
        {
            var restrictedProductsFlash = basket.Flash?.Where(x => x.Type.Equals("ShippingRestriction", StringComparison.InvariantCultureIgnoreCase)) ?? new List<Flash>();
            var restricetedProductsIds = restrictedProductsFlash.Where(f => !string.IsNullOrWhiteSpace(f.Details?.ProductId)).Select(x => x.Details.ProductId).ToList();

            var restrictedProductItemsIds = new List<string>();
            foreach (var item in basket.ProductItems)
            {
                if (restricetedProductsIds.Contains(item.ProductId))
                {
                    restrictedProductItemsIds.Add(item.ItemId);
                }
            }

            return restrictedProductItemsIds;
        }

        /// <summary>
        /// With no CustomerEmailRequired entry, the result depends only on CustomerInfo.Email being
        /// non-empty.
        /// </summary>
        public static bool HasValidEmail(this Basket basket)
        {
            var missedField = basket.Flash?.Where(x => x.Type.Equals("CustomerEmailRequired", StringComparison.InvariantCultureIgnoreCase))
                .FirstOrDefault();
            if (missedField != null)
            {
                return false;
            }

            return !string.IsNullOrEmpty(basket.CustomerInfo.Email);
        }

        /// <summary>
        /// A Flash entry of any type makes the basket invalid; a null or empty Flash list counts as
        /// valid.
        /// </summary>
        public static bool IsValidBasket(this Basket basket)
        {
            return !(basket.Flash?.Any() ?? false);
        }

        /// <summary>
        /// A null CouponItems list gives an empty list; GetNonPerksCoupons returns the other part
        /// of the same split.
        /// </summary>
        public static List<CouponItem> GetPerksCoupons(this Basket basket)
        {
            return basket.CouponItems?.Where(x => x.IsPerkCoupon).ToList() ?? new List<CouponItem>();
        }

        public static List<CouponItem> GetNonPerksCoupons(this Basket basket)
        {
            return basket.CouponItems?.Where(x => !x.IsPerkCoupon).ToList() ?? new List<CouponItem>();
        }


        /// <summary>
        /// Returns false only when a COUPON_CODE_NOT_EXISTS entry carries a coupon marked as a
        /// perk. Missing details or a missing coupon count as not a perk, so the result is true.
        /// </summary>
        public static bool PerksWereAdded(this Basket basket)
        {
            IEnumerable<Flash> couponCodeNotExistFlashs = basket.Flash?.Where(x => x.Type.Equals("COUPON_CODE_NOT_EXISTS", StringComparison.InvariantCultureIgnoreCase));
            if (couponCodeNotExistFlashs != null && couponCodeNotExistFlashs.Any())
            {
                if (couponCodeNotExistFlashs.Select(x => x.Details?.CouponItem?.IsPerkCoupon).Any(isPerk => isPerk == true))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The prices are summed first and the absolute value is taken after. So -5 and -3 give 8,
        /// while -5 and +2 net to 3.
        /// </summary>
        public static float GetOrderDiscount(this Basket basket)
        {
            float orderDiscount = basket.OrderPriceAdjustments?.Sum(x => x.Price) ?? 0;
            return Math.Abs(orderDiscount);
        }

        /// <summary>
        /// Items without adjustments are skipped. Null adjustment entries give null prices, which
        /// the nullable Sum leaves out, and a null ProductItems list gives 0.
        /// </summary>
        public static float GetProductDiscount(this Basket basket)
        {
            var productDiscount = basket.ProductItems?.Where(x => x.PriceAdjustments != null)
                .SelectMany(x => x.PriceAdjustments)?.Sum(x => x?.Price);

            return Math.Abs(productDiscount ?? 0);
        }

        /// <summary>
        /// Only GiftCertificate instruments are counted. The sum goes through Math.Abs, so a basket
        /// with no such instruments gives 0.
        /// </summary>
        public static double SumGiftCardAmounts(this Basket basket)
        {
            var paymentInstruments = basket.PaymentInstruments?.Where(x => x.PaymentMethodId == PaymentMethodIdEnum.GiftCertificate);
            var giftCardBlance = paymentInstruments?.Sum(x => x?.Amount);
            return Math.Abs(giftCardBlance ?? 0);
        }

        public static List<OrderPaymentInstrument> GiftCardPayments(this Basket basket)
        {
            var giftCards = basket.PaymentInstruments?.Where(x => x.PaymentMethodId == PaymentMethodIdEnum.GiftCertificate)?.ToList();
            return giftCards ?? new List<OrderPaymentInstrument>();
        }

        /// <summary>
        /// The result never goes below zero. With OrderTotal 100, gift cards of 30 give 70, and
        /// gift cards of 120 give 0.
        /// </summary>
        public static double CalculateAmountNotCoveredByGiftCards(this Basket basket)
        {
            var giftCardsAmount = basket.SumGiftCardAmounts();
            if (giftCardsAmount >= basket.OrderTotal)
            {
                return 0;
            }
            return basket.OrderTotal - giftCardsAmount;
        }

        /// <summary>
        /// If the cards exceed the total, DeltaAmount is the excess and DecreaseHold is set: total
        /// 100 with cards of 120 gives 20. If they fall short, DeltaAmount is the shortfall: cards
        /// of 70 give 30. An exact match leaves the model at its defaults.
        /// </summary>
        public static GiftCardRecalculateModel GetGiftCardRecalculateModel(this Basket basket)
        {
            var amountNotCovered = basket.CalculateAmountNotCoveredByGiftCards();
            var giftCardsSum = basket.SumGiftCardAmounts();
            var orderTotal = basket.OrderTotal;

            var model = new GiftCardRecalculateModel();
            if (giftCardsSum > orderTotal && amountNotCovered == 0)
            {
                model.DeltaAmount = giftCardsSum - orderTotal;
                model.DecreaseHold = true;
            }
            else if (amountNotCovered > 0)
            {
                model.DeltaAmount = amountNotCovered;
            }

            return model;
        }

        /// <summary>
        /// Returns the first Affirm instrument, or null when the basket or its instruments are
        /// null.
        /// </summary>
        public static OrderPaymentInstrument GetAffirmPaymentMethod(this Basket basket)
        {
            if (basket == null)
            {
                return null;
            }

            var paymentInstrements = basket.PaymentInstruments;
            if (paymentInstrements == null)
            {
                return null;
            }

            return paymentInstrements.FirstOrDefault(x => x.PaymentMethodId == PaymentMethodIdEnum.Affirm);
        }

        /// <summary>
        /// A null basket or a null ProductItems list compares -1 with null, so the result is false.
        /// An empty list compares 0 with 0, so the result is true, and such a basket is also
        /// ship-only.
        /// </summary>
        public static bool HasStorePickupItemsOnly(this Basket basket)
        {
            var storePickupItemsCount = basket?.ProductItems?.Where(x => x?.DeliveryMethod == DeliveryMethod.PickUpAtStore || x?.DeliveryMethod == DeliveryMethod.ShipToStore)?.Count() ?? -1;
            var totalItemsCount = basket?.ProductItems?.Count;
            return storePickupItemsCount == totalItemsCount;
        }

        /// <summary>
        /// Unlike the pickup check, this lambda reads x.DeliveryMethod without a null check on the
        /// item.
        /// </summary>
        public static bool HasShipItemsOnly(this Basket basket)
        {
            var shipItemsCount = basket?.ProductItems?.Where(x => x.DeliveryMethod == null || x.DeliveryMethod == DeliveryMethod.ShipToAddress)?.Count() ?? -1;
            var totalItemsCount = basket?.ProductItems?.Count;
            return shipItemsCount == totalItemsCount;
        }

        /// <summary>
        /// Store items do not affect this; one ship item, with a null method counting as ship, is
        /// enough for true.
        /// </summary>
        public static bool HasShipItems(this Basket basket)
        {
            return basket?.ProductItems?.Where(x => x?.DeliveryMethod == DeliveryMethod.ShipToAddress || x?.DeliveryMethod == null)?
                .Any() ?? false;
        }

        public static bool HasStorePickupItems(this Basket basket)
        {
            return basket?.ProductItems?.Where(x => x?.DeliveryMethod == DeliveryMethod.PickUpAtStore || x?.DeliveryMethod == DeliveryMethod.ShipToStore)?
                .Any() ?? false;
        }

        public static bool HasShipAndStorePickupItems(this Basket basket)
        {
            return basket.HasShipItems() && basket.HasStorePickupItems();
        }

        /// <summary>
        /// The pickup person counts for any basket that is not ship-only, mixed baskets included.
        /// </summary>
        public static bool HasPickupPerson(this Basket basket)
        {
            return !basket.HasShipItemsOnly() && !string.IsNullOrEmpty(basket.AuthorizedPickupPersonFirstName);
        }

        /// <summary>
        /// The basket returned is the one to keep. basketWasMerged is false only when the local
        /// basket has no items, and the remote basket then comes back untouched.
        /// </summary>
        public static Basket MergeBasket(this Basket localBasket, Basket remoteBasket, out bool basketWasMerged)
        {
            basketWasMerged = false;

            if (!(localBasket?.ProductItems?.Any() ?? false))
            {
                return remoteBasket;
            }

            basketWasMerged = true;

            // When the remote basket is empty, the local one is kept. Its payment and billing are
            // cleared, and each shipping address that is not US is reset to US. The filter also
            // lets through shipments with no address, which is why the inner null check is needed.
            if (!(remoteBasket?.ProductItems?.Any() ?? false))
            {
                localBasket.PaymentInstruments = null;
                localBasket.BillingAddress = null;
                localBasket.Shipments?.Where(x => x.ShippingAddress?.CountryCode != CountryCodeEnum.US)?
                        .ToList()
                        .ForEach(x =>
                        {
                            if (x.ShippingAddress != null)
                            {
                                x.ShippingAddress.CountryCode = CountryCodeEnum.US;
                            }
                        });

                return localBasket;
            }

            // Both baskets must hold a shipment with id "me", or First throws. The two shipments
            // merge only when their delivery method and source store both match.
            var remoteShipment = remoteBasket.Shipments.First(x => x.ShipmentId.Equals("me", StringComparison.InvariantCultureIgnoreCase));
            var localShipment = localBasket.Shipments.First(x => x.ShipmentId.Equals("me", StringComparison.InvariantCultureIgnoreCase));

            bool doMerge = remoteShipment.DeliveryMethod == localShipment.DeliveryMethod && remoteShipment.FromStoreId == localShipment.FromStoreId;

            // When they cannot merge, the local "me" shipment, its product items and its shipping
            // item are all renamed to "me2". The local goods then arrive as a shipment of their
            // own instead of joining the remote "me".
            if (!doMerge)
            {
                string me2 = "me2";
                localShipment.ShipmentId = me2;

                localBasket.ProductItems.Where(x => x.ShipmentId.Equals("me", StringComparison.InvariantCultureIgnoreCase))
                    .ToList()
                    .ForEach(x => x.ShipmentId = me2);

                localBasket.ShippingItems.First(x => x.ShipmentId.Equals("me", StringComparison.InvariantCultureIgnoreCase))
                    .ShipmentId = me2;
            }

            // A local item that matches a remote one on product and delivery method adds its
            // quantity: remote P1 qty 2 plus local P1 qty 1 gives 3. Any other local item is
            // appended to the remote list.
            foreach (ProductItem cartItem in localBasket.ProductItems)
            {
                ProductItem matchingProductItem = remoteBasket.ProductItems.FirstOrDefault(x => x.ProductId == cartItem.ProductId && x.DeliveryMethod == cartItem.DeliveryMethod);

                if (matchingProductItem == null)
                {
                    remoteBasket.ProductItems.Add(cartItem);

                    // A new item on the shared "me" shipment needs no copied shipment, because the
                    // remote basket already has one with that id; every other id brings its
                    // shipment and shipping item across, once for all the items on it.
                    if (!cartItem.ShipmentId.Equals("me", StringComparison.InvariantCultureIgnoreCase) || !doMerge)
                    {
                        // Contains compares by reference. A shipment already brought across for an
                        // earlier item from the same shipment is found here, and continue then
                        // skips adding its shipping item a second time.
                        var shipment = localBasket.Shipments.First(x => x.ShipmentId == cartItem.ShipmentId);
                        if (remoteBasket.Shipments.Contains(shipment))
                            continue;
                        remoteBasket.Shipments.Add(shipment);

                        var shippingItem = localBasket.ShippingItems.FirstOrDefault(x => x.ShipmentId == shipment.ShipmentId);
                        remoteBasket.ShippingItems.Add(shippingItem);
                    }
                }
                else
                {
                    matchingProductItem.Quantity += cartItem.Quantity;
                }
            }

            // After the merge, every remote shipment whose address is not US is reset to US, the
            // same as in the empty-remote case.
            remoteBasket.Shipments?.Where(x => x.ShippingAddress?.CountryCode != CountryCodeEnum.US)?
                    .ToList()
                    .ForEach(x =>
                    {
                        if (x.ShippingAddress != null)
                        {
                            x.ShippingAddress.CountryCode = CountryCodeEnum.US;
                        }
                    });

            return remoteBasket;
        }
    }
}
