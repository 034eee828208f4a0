// Stand-in for the storefront's basket and order API: a basket holds items (checked against
// stock), coupons, shipments with shipping methods and addresses, and payment instruments, and
// is totalled after every change; an order is made from a basket and takes its stock.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ralmevik.DTO;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using SfOrder = Ralmevik.DTO.Salesforce.Order;

namespace Ralmevik.Backend
{
    public sealed class ShopBaskets
    {
        public const string DefaultShipmentId = "me";

        private readonly BackendState _state;
        private readonly ShopCustomers _customers;
        private static readonly JsonSerializer Serializer = JsonSerializer.Create(Wire.Settings);

        public ShopBaskets(BackendState state, ShopCustomers customers)
        {
            _state = state;
            _customers = customers;
        }

        // ---- baskets ----

        public async Task<IResult> Create(HttpContext context)
        {
            _customers.CheckClient(context);
            var body = await Wire.ReadAsync<Basket>(context);
            lock (_state.Gate)
            {
                var caller = _customers.Caller(context);
                var owned = _state.Baskets.Values.Where(b => b.OwnerId == caller.Customer.CustomerId).ToList();
                if (owned.Count >= Math.Max(1, _state.Settings.CustomerBasketQuota))
                {
                    throw new ShopFault(400, "CustomerBasketsQuotaExceededException", "The customer already has the most baskets allowed.",
                        new Arguments { BasketIds = string.Join(",", owned.Select(b => b.Basket.BasketId)) });
                }
                var basket = NewBasket(caller);
                if (body != null)
                {
                    foreach (var item in body.ProductItems ?? new List<ProductItem>())
                    {
                        AddItem(basket, new ProductItem { ProductId = item.ProductId, Quantity = item.Quantity }, item.DeliveryMethod, item.FromStoreId);
                    }
                    foreach (var coupon in body.CouponItems ?? new List<CouponItem>())
                    {
                        if (!string.IsNullOrWhiteSpace(coupon.Code))
                        {
                            AddCoupon(basket, coupon.Code, caller);
                        }
                    }
                    ApplyCustomFields(basket, body, caller);
                }
                Recalculate(basket);
                _state.Baskets[basket.BasketId] = new BasketRecord { Basket = basket, OwnerId = caller.Customer.CustomerId };
                return Wire.Json(basket);
            }
        }

        /// <summary>POST baskets/reference: a new basket holding what a past order (or another basket) held.</summary>
        public async Task<IResult> CreateFromReference(HttpContext context)
        {
            _customers.CheckClient(context);
            var body = await Wire.ReadAsync<BasketReference>(context) ?? new BasketReference();
            lock (_state.Gate)
            {
                var caller = _customers.Caller(context);
                List<ProductItem> items;
                if (body.BasketId != null && _state.Orders.TryGetValue(body.BasketId, out var order) && order.OwnerId == caller.Customer.CustomerId)
                {
                    items = order.Order.ProductItems;
                }
                else if (body.BasketId != null && _state.Baskets.TryGetValue(body.BasketId, out var source) && (source.OwnerId == caller.Customer.CustomerId || source.OwnerId == body.CustomerId))
                {
                    items = source.Basket.ProductItems;
                }
                else
                {
                    throw new ShopFault(404, "BasketNotFoundException", "No basket or order '" + body.BasketId + "' to copy.");
                }
                foreach (var old in _state.Baskets.Values.Where(b => b.OwnerId == caller.Customer.CustomerId).ToList())
                {
                    _state.Baskets.Remove(old.Basket.BasketId);
                }
                var basket = NewBasket(caller);
                foreach (var item in items)
                {
                    AddItem(basket, new ProductItem { ProductId = item.ProductId, Quantity = item.Quantity }, item.DeliveryMethod, item.FromStoreId);
                }
                Recalculate(basket);
                _state.Baskets[basket.BasketId] = new BasketRecord { Basket = basket, OwnerId = caller.Customer.CustomerId };
                return Wire.Json(basket);
            }
        }

        public IResult Get(HttpContext context, string basketId)
        {
            _customers.CheckClient(context);
            lock (_state.Gate)
            {
                return Wire.Json(Own(context, basketId));
            }
        }

        public IResult Delete(HttpContext context, string basketId)
        {
            _customers.CheckClient(context);
            lock (_state.Gate)
            {
                var basket = Own(context, basketId);
                _state.Baskets.Remove(basket.BasketId);
                return Wire.NoContent();
            }
        }

        public async Task<IResult> Patch(HttpContext context, string basketId)
        {
            _customers.CheckClient(context);
            var body = await Wire.ReadAsync<Basket>(context) ?? new Basket();
            return Change(context, basketId, (basket, caller) => ApplyCustomFields(basket, body, caller));
        }

        public async Task<IResult> AddItems(HttpContext context, string basketId)
        {
            _customers.CheckClient(context);
            var token = await Wire.ReadAsync<JToken>(context) ?? throw new ShopFault(400, "BodyDecodingException", "No product item in the request.");
            var items = token is JArray array ? array.Select(t => t.ToObject<ProductItem>(Serializer)).ToList() : new List<ProductItem> { token.ToObject<ProductItem>(Serializer) };
            var deliveryMethod = ParseDeliveryMethod(Wire.Query(context, "dm"));
            var storeId = Wire.Query(context, "sid");
            return Change(context, basketId, basket =>
            {
                foreach (var item in items)
                {
                    AddItem(basket, item, deliveryMethod ?? item.DeliveryMethod, storeId ?? item.FromStoreId);
                }
            });
        }

        public async Task<IResult> PatchItem(HttpContext context, string basketId, string itemId)
        {
            _customers.CheckClient(context);
            var body = await Wire.ReadAsync<JObject>(context) ?? new JObject();
            var deliveryMethod = ParseDeliveryMethod(Wire.Query(context, "dm"));
            var storeId = Wire.Query(context, "sid");
            return Change(context, basketId, basket =>
            {
                var item = FindItem(basket, itemId);
                var update = body.ToObject<ProductItem>(Serializer);
                var method = deliveryMethod ?? (body["c_deliveryMethodId"] != null ? update.DeliveryMethod : item.DeliveryMethod);
                var store = storeId ?? (body["c_fromStoreId"] != null ? update.FromStoreId : item.FromStoreId);
                var quantity = body["quantity"] != null ? update.Quantity : item.Quantity;
                if (quantity == 0)
                {
                    basket.ProductItems.Remove(item);
                    return;
                }
                CheckQuantity(quantity);
                CheckStock(item.ProductId, quantity, method, store);
                item.Quantity = quantity;
                if (body["shipment_id"] != null)
                {
                    FindShipment(basket, update.ShipmentId);
                    item.ShipmentId = update.ShipmentId;
                }
                SetDelivery(basket, item, method, store);
                if (body["c_subscriptionDeliverySchedule"] != null)
                    item.SubscriptionDeliverySchedule = update.SubscriptionDeliverySchedule;
            });
        }

        public IResult DeleteItem(HttpContext context, string basketId, string itemId)
        {
            _customers.CheckClient(context);
            return Change(context, basketId, basket => basket.ProductItems.Remove(FindItem(basket, itemId)));
        }

        public async Task<IResult> AddCoupon(HttpContext context, string basketId)
        {
            _customers.CheckClient(context);
            var body = await Wire.ReadAsync<CouponItem>(context) ?? new CouponItem();
            return Change(context, basketId, (basket, caller) => AddCoupon(basket, body.Code, caller));
        }

        public IResult DeleteCoupon(HttpContext context, string basketId, string couponItemId)
        {
            _customers.CheckClient(context);
            return Change(context, basketId, basket =>
            {
                var coupon = basket.CouponItems.FirstOrDefault(c => c.CouponItemId == couponItemId)
                    ?? throw new ShopFault(404, "CouponItemNotFoundException", "No coupon item '" + couponItemId + "'.");
                basket.CouponItems.Remove(coupon);
            });
        }

        public async Task<IResult> PatchPriceAdjustment(HttpContext context, string basketId, string priceAdjustmentId)
        {
            _customers.CheckClient(context);
            await Wire.ReadAsync<JObject>(context);
            return Change(context, basketId, basket =>
            {
                FindAdjustment(basket, priceAdjustmentId);
                // Every adjustment in this stub comes from a coupon, perk or member deal, so once
                // the id is found the change is always refused and the request body is never used;
                // the storefront itself lets manual price adjustments be changed, as the fault's
                // name says.
                throw new ShopFault(400, "PriceAdjustmentUpdateNotManualException", "Only manual price adjustments can be changed.");
            });
        }

        public IResult DeletePriceAdjustment(HttpContext context, string basketId, string priceAdjustmentId)
        {
            _customers.CheckClient(context);
            return Change(context, basketId, basket =>
            {
                // A coupon's adjustment goes away with its coupon.
                var adjustment = FindAdjustment(basket, priceAdjustmentId);
                basket.CouponItems.RemoveAll(c => string.Equals(c.Code, adjustment.CouponCode, StringComparison.OrdinalIgnoreCase));
            });
        }

        public async Task<IResult> AddShipment(HttpContext context, string basketId)
        {
            _customers.CheckClient(context);
            var body = await Wire.ReadAsync<Shipment>(context) ?? new Shipment();
            return Change(context, basketId, basket =>
            {
                var id = string.IsNullOrWhiteSpace(body.ShipmentId) ? "s" + _state.Next() : body.ShipmentId;
                if (basket.Shipments.Any(s => s.ShipmentId == id))
                {
                    throw new ShopFault(400, "DuplicateShipmentIdException", "Shipment id '" + id + "' is already in use.");
                }
                var method = body.ShippingMethod?.Id ?? (body.DeliveryMethod == DeliveryMethod.PickUpAtStore ? "005" : "standard");
                basket.Shipments.Add(new Shipment
                {
                    ShipmentId = id,
                    ShipmentNo = _state.Next().ToString("D8", CultureInfo.InvariantCulture),
                    ShippingMethod = MethodView(FindMethod(method), 0),
                    ShippingAddress = body.ShippingAddress,
                    DeliveryMethod = body.DeliveryMethod,
                    FromStoreId = body.FromStoreId,
                    Gift = body.Gift,
                    GiftMessage = body.GiftMessage
                });
            });
        }

        public async Task<IResult> PatchShipment(HttpContext context, string basketId, string shipmentId)
        {
            _customers.CheckClient(context);
            var body = await Wire.ReadAsync<JObject>(context) ?? new JObject();
            return Change(context, basketId, basket =>
            {
                var shipment = FindShipment(basket, shipmentId);
                var update = body.ToObject<Shipment>(Serializer);
                if (body["gift"] != null) shipment.Gift = update.Gift;
                if (body["gift_message"] != null) shipment.GiftMessage = update.GiftMessage;
                if (body["shipping_address"] != null) shipment.ShippingAddress = update.ShippingAddress;
                if (update.ShippingAddress != null) update.ShippingAddress.FullName = (update.ShippingAddress.FirstName + " " + update.ShippingAddress.LastName).Trim();
                if (body["c_deliveryMethod"] != null) shipment.DeliveryMethod = update.DeliveryMethod;
                if (body["c_fromStoreId"] != null) shipment.FromStoreId = update.FromStoreId;
                if (body["shipping_method"]?["id"] != null) shipment.ShippingMethod = MethodView(FindMethod(update.ShippingMethod.Id), 0);
            });
        }

        public IResult DeleteShipment(HttpContext context, string basketId, string shipmentId)
        {
            _customers.CheckClient(context);
            return Change(context, basketId, basket =>
            {
                var shipment = FindShipment(basket, shipmentId);
                if (shipment.ShipmentId == DefaultShipmentId)
                {
                    throw new ShopFault(400, "DefaultShipmentDeletionForbiddenException", "The default shipment cannot be deleted.");
                }
                basket.Shipments.Remove(shipment);
                foreach (var item in basket.ProductItems.Where(i => i.ShipmentId == shipment.ShipmentId))
                {
                    item.ShipmentId = DefaultShipmentId;
                }
            });
        }

        public IResult ShippingMethods(HttpContext context, string basketId, string shipmentId)
        {
            _customers.CheckClient(context);
            lock (_state.Gate)
            {
                var basket = Own(context, basketId);
                var shipment = FindShipment(basket, shipmentId);
                var merchandise = basket.ProductItems.Where(i => i.ShipmentId == shipment.ShipmentId).Sum(i => i.PriceAfterOrderDiscount);
                return Wire.Json(new ShippingMethodResult
                {
                    DefaultShippingMethodId = "standard",
                    ApplicableShippingMethods = _state.Seed.ShippingMethods.Select(m => MethodView(m, merchandise)).ToList()
                });
            }
        }

        public async Task<IResult> SetShippingMethod(HttpContext context, string basketId, string shipmentId)
        {
            _customers.CheckClient(context);
            var body = await Wire.ReadAsync<ShippingMethod>(context) ?? new ShippingMethod();
            return Change(context, basketId, basket =>
            {
                var shipment = FindShipment(basket, shipmentId);
                if (string.IsNullOrWhiteSpace(body.Id))
                {
                    throw new ShopFault(400, "MissingShippingMethodIdException", "A shipping method id is required.");
                }
                shipment.ShippingMethod = MethodView(FindMethod(body.Id), 0);
            });
        }

        public async Task<IResult> SetShippingAddress(HttpContext context, string basketId, string shipmentId)
        {
            _customers.CheckClient(context);
            var body = await Wire.ReadAsync<OrderAddress>(context);
            var useAsBilling = string.Equals(Wire.Query(context, "use_as_billing"), "true", StringComparison.OrdinalIgnoreCase);
            var addressId = Wire.Query(context, "customer_address_id");
            return Change(context, basketId, (basket, caller) =>
            {
                var shipment = FindShipment(basket, shipmentId);
                var address = ResolveAddress(caller, body, addressId);
                shipment.ShippingAddress = address;
                if (useAsBilling)
                {
                    basket.BillingAddress = Copy(address);
                }
            });
        }

        public async Task<IResult> SetBillingAddress(HttpContext context, string basketId)
        {
            _customers.CheckClient(context);
            var body = await Wire.ReadAsync<OrderAddress>(context);
            var useAsShipping = string.Equals(Wire.Query(context, "use_as_shipping"), "true", StringComparison.OrdinalIgnoreCase);
            var addressId = Wire.Query(context, "customer_address_id");
            return Change(context, basketId, (basket, caller) =>
            {
                var address = ResolveAddress(caller, body, addressId);
                basket.BillingAddress = address;
                if (useAsShipping)
                {
                    FindShipment(basket, DefaultShipmentId).ShippingAddress = Copy(address);
                }
            });
        }

        public async Task<IResult> SetCustomer(HttpContext context, string basketId)
        {
            _customers.CheckClient(context);
            var body = await Wire.ReadAsync<CustomerInfo>(context) ?? new CustomerInfo();
            return Change(context, basketId, (basket, caller) =>
            {
                if (string.IsNullOrWhiteSpace(body.Email))
                {
                    throw new ShopFault(400, "MissingEmailException", "The basket's customer needs an email address.");
                }
                if (!ShopCustomers.IsEmail(body.Email))
                {
                    throw new ShopFault(400, "InvalidEmailException", "'" + body.Email + "' is not a valid email address.");
                }
                basket.CustomerInfo.Email = body.Email;
                if (!string.IsNullOrWhiteSpace(body.CustomerName))
                {
                    basket.CustomerInfo.CustomerName = body.CustomerName;
                }
            });
        }

        public IResult SetStorefront(HttpContext context, string basketId)
        {
            _customers.CheckClient(context);
            return Change(context, basketId, basket => { });
        }

        public IResult PaymentMethods(HttpContext context, string basketId)
        {
            _customers.CheckClient(context);
            lock (_state.Gate)
            {
                Own(context, basketId);
                return Wire.Json(Payments.Methods());
            }
        }

        public IResult ApproachingDiscounts(HttpContext context, string basketId)
        {
            _customers.CheckClient(context);
            lock (_state.Gate)
            {
                var basket = Own(context, basketId);
                var now = DateTime.UtcNow;
                var approaching = _state.Seed.Promotions
                    .Where(p => p.Threshold.HasValue && p.Start <= now && p.End >= now && basket.ProductSubTotal < p.Threshold.Value)
                    .Select(p => new ApproachingDiscount
                    {
                        ConditionThreshold = p.Threshold.Value,
                        MerchandiseTotal = basket.ProductSubTotal,
                        Type = "order",
                        Discount = p.PercentOff.HasValue ? new Discount { Type = TypeEnum.Percentage, Percentage = p.PercentOff.Value } : new Discount { Type = TypeEnum.Amount, Amount = p.AmountOff ?? 0 },
                        PromotionLink = new PromotionLink { PromotionId = p.Id, Name = p.Name, CalloutMsg = p.Callout }
                    }).ToList();
                return Wire.Json(new ApproachingDiscountResult { ApproachingDiscounts = approaching });
            }
        }

        public async Task<IResult> AddPaymentInstrument(HttpContext context, string basketId)
        {
            _customers.CheckClient(context);
            var body = await Wire.ReadAsync<BasketPaymentInstrumentRequest>(context) ?? throw new ShopFault(400, "BodyDecodingException", "The payment instrument is missing.");
            return Change(context, basketId, (basket, caller) =>
            {
                var instrument = Instrument(caller, body.PaymentMethodId, body.Amount, body.PaymentCard, body.CustomerPaymentInstrumentId,
                    body.GiftCardNumber ?? body.GiftCertificateCode, body.GiftCardPin, basket.OrderTotal - basket.PaymentInstruments.Sum(p => p.Amount));
                basket.PaymentInstruments.Add(instrument);
            });
        }

        public async Task<IResult> PatchPaymentInstrument(HttpContext context, string basketId, string instrumentId)
        {
            _customers.CheckClient(context);
            var body = await Wire.ReadAsync<BasketPaymentInstrumentRequest>(context) ?? new BasketPaymentInstrumentRequest();
            return Change(context, basketId, (basket, caller) =>
            {
                var old = basket.PaymentInstruments.FirstOrDefault(p => p.PaymentInstrumentId == instrumentId)
                    ?? throw new ShopFault(404, "PaymentInstrumentNotFoundException", "No payment instrument '" + instrumentId + "'.");
                var method = body.PaymentMethodId == 0 ? old.PaymentMethodId : body.PaymentMethodId;
                var others = basket.PaymentInstruments.Where(p => p != old).Sum(p => p.Amount);
                var replacement = Instrument(caller, method, body.Amount, body.PaymentCard, body.CustomerPaymentInstrumentId,
                    body.GiftCardNumber ?? body.GiftCertificateCode ?? old.GiftCardNumber, body.GiftCardPin ?? old.GiftCardPin, basket.OrderTotal - others,
                    body.PaymentCard == null && body.CustomerPaymentInstrumentId == null ? old.PaymentCard : null);
                replacement.PaymentInstrumentId = old.PaymentInstrumentId;
                basket.PaymentInstruments[basket.PaymentInstruments.IndexOf(old)] = replacement;
            });
        }

        public IResult DeletePaymentInstrument(HttpContext context, string basketId, string instrumentId)
        {
            _customers.CheckClient(context);
            return Change(context, basketId, basket =>
            {
                var old = basket.PaymentInstruments.FirstOrDefault(p => p.PaymentInstrumentId == instrumentId)
                    ?? throw new ShopFault(404, "PaymentInstrumentNotFoundException", "No payment instrument '" + instrumentId + "'.");
                basket.PaymentInstruments.Remove(old);
            });
        }

        // ---- orders ----

        public async Task<IResult> PlaceOrder(HttpContext context)
        {
            _customers.CheckClient(context);
            var body = await Wire.ReadAsync<JObject>(context) ?? new JObject();
            var basketId = body["basket_id"]?.ToString() ?? body["basketId"]?.ToString();
            lock (_state.Gate)
            {
                var caller = _customers.Caller(context);
                if (string.IsNullOrWhiteSpace(basketId))
                {
                    throw new ShopFault(400, "InvalidBasketIdException", "The order request names no basket.");
                }
                var basket = Own(context, basketId);
                Recalculate(basket);
                if (basket.ProductItems.Count == 0)
                {
                    throw new ShopFault(400, "InvalidBasketIdException", "Basket '" + basketId + "' has no product items.");
                }
                foreach (var group in basket.ProductItems.GroupBy(i => (i.ProductId, i.DeliveryMethod, i.FromStoreId)))
                {
                    CheckStock(group.Key.ProductId, group.Sum(i => i.Quantity), group.Key.DeliveryMethod, group.Key.FromStoreId);
                }
                foreach (var gift in basket.PaymentInstruments.Where(p => p.PaymentMethodId == PaymentMethodIdEnum.GiftCertificate))
                {
                    if (!_state.GiftBalances.TryGetValue(gift.GiftCardNumber ?? string.Empty, out var balance) || balance + 0.001 < gift.Amount)
                    {
                        throw Payments.HookFault(400, "The gift card balance no longer covers " + gift.Amount.ToString("F2", CultureInfo.InvariantCulture) + ".");
                    }
                }

                // The order takes the stock and the gift card money; the basket is gone.
                foreach (var item in basket.ProductItems)
                {
                    var quantity = (int)item.Quantity;
                    if (item.DeliveryMethod == DeliveryMethod.PickUpAtStore && _state.PickupFromShelf(item.FromStoreId, item.ProductId, quantity))
                    {
                        _state.StoreStock[item.FromStoreId][item.ProductId] = _state.AvailableInStore(item.FromStoreId, item.ProductId) - quantity;
                        item.InventoryId = BackendState.StoreInventoryId(item.FromStoreId);
                    }
                    else
                    {
                        _state.Stock[item.ProductId] = _state.AvailableOnline(item.ProductId) - quantity;
                        item.InventoryId = _state.Settings.InventoryId;
                    }
                }
                foreach (var gift in basket.PaymentInstruments.Where(p => p.PaymentMethodId == PaymentMethodIdEnum.GiftCertificate))
                {
                    _state.GiftBalances[gift.GiftCardNumber] = Wire.Money(_state.GiftBalances[gift.GiftCardNumber] - gift.Amount);
                }
                _state.Baskets.Remove(basket.BasketId);

                var now = DateTime.UtcNow;
                var order = new SfOrder
                {
                    Id = _state.Next().ToString("D8", CultureInfo.InvariantCulture),
                    OrderToken = BackendState.NewId(32),
                    ChannelType = ChannelTypeEnum.Storefront,
                    // A new order stays created and unpaid until the app authorizes its payments.
                    Status = OrderStatusEnum.Created,
                    PaymentStatus = PaymentStatusEnum.Notpaid,
                    ConfirmationStatus = ConfirmationStatusEnum.Notconfirmed,
                    ExportStatus = ExportStatusEnum.Notexported,
                    ShippingStatus = ShippingStatusEnum.Notshipped,
                    Taxation = TaxationEnum.Net,
                    CreationDate = now,
                    LastModified = now,
                    CreatedBy = "Customer",
                    SiteId = "lpm_site",
                    Currency = basket.Currency,
                    CustomerInfo = basket.CustomerInfo,
                    CustomerName = basket.CustomerInfo?.CustomerName,
                    BillingAddress = basket.BillingAddress,
                    ProductItems = basket.ProductItems,
                    CouponItems = basket.CouponItems,
                    OrderPriceAdjustments = basket.OrderPriceAdjustments,
                    Shipments = basket.Shipments.Where(s => basket.ProductItems.Any(i => i.ShipmentId == s.ShipmentId)).ToList(),
                    ShippingItems = basket.ShippingItems,
                    PaymentInstruments = basket.PaymentInstruments,
                    ProductSubTotal = basket.ProductSubTotal,
                    ProductTotal = basket.ProductTotal,
                    ShippingTotal = basket.ShippingTotal,
                    ShippingTotalTax = basket.ShippingTotalTax,
                    MerchandizeTotalTax = basket.MerchandizeTotalTax,
                    AdjustedMerchandizeTotalTax = basket.AdjustedMerchandizeTotalTax,
                    AdjustedShippingTotalTax = basket.AdjustedShippingTotalTax,
                    TaxTotal = basket.TaxTotal,
                    OrderTotal = basket.OrderTotal,
                    ShippingBeforeDiscounts = basket.ShippingBeforeDiscounts,
                    ShippingDiscount = basket.ShippingDiscount,
                    AuthorizedPickupPersonEmail = basket.AuthorizedPickupPersonEmail,
                    AuthorizedPickupPersonFirstName = basket.AuthorizedPickupPersonFirstName,
                    AuthorizedPickupPersonLastName = basket.AuthorizedPickupPersonLastName,
                    AuthorizedPickupPersonPhone = basket.AuthorizedPickupPersonPhone
                };
                var record = new OrderRecord { Order = order, OwnerId = caller.Customer.CustomerId };
                record.Order.Notes = new SimpleLink { Link = "orders/" + order.Id + "/notes" };
                _state.Orders[order.Id] = record;

                // Registered customers earn a point per whole dollar of the product subtotal, as the app estimates.
                if (!caller.Guest && caller.Customer.CRelateCustomerID != null)
                {
                    var member = _state.Member(caller.Customer.CRelateCustomerID);
                    // Each perk used is a dollar of the member's points.
                    var perks = order.CouponItems.Count(c => c.IsPerkCoupon && c.StatusCode == StatusCodeEnum.Applied);
                    if (perks > 0)
                    {
                        member.Points -= perks * Integration.PointsPerPerk / Integration.PerkValue;
                        member.PerkHistory.Add(new PerkTransaction
                        {
                            Date = now,
                            TransactionType = PerkTransactionType.Redemption,
                            TransactionTypeId = "R",
                            TransactionValue = order.OrderTotal,
                            Perks = -perks,
                            PointsValue = -perks * Integration.PointsPerPerk / Integration.PerkValue,
                            ReferenceNumber = order.Id,
                            EventName = "Perks used on order " + order.Id
                        });
                    }
                    var points = (int)Math.Floor(order.ProductSubTotal);
                    var earned = ((member.Points + points) / Integration.PointsPerPerk - member.Points / Integration.PointsPerPerk) * Integration.PerkValue;
                    member.Points += points;
                    member.PerkHistory.Add(new PerkTransaction
                    {
                        Date = now,
                        TransactionType = PerkTransactionType.Purchase,
                        TransactionTypeId = "P",
                        TransactionValue = order.OrderTotal,
                        Perks = earned,
                        PointsValue = points,
                        ReferenceNumber = order.Id,
                        EventName = "Online order " + order.Id
                    });
                }
                return Wire.Json(order);
            }
        }

        public IResult GetOrder(HttpContext context, string orderNo)
        {
            _customers.CheckClient(context);
            lock (_state.Gate)
            {
                return Wire.Json(OwnOrder(context, orderNo).Order);
            }
        }

        public async Task<IResult> PatchOrder(HttpContext context, string orderNo)
        {
            _customers.CheckClient(context);
            var body = await Wire.ReadAsync<JObject>(context) ?? new JObject();
            lock (_state.Gate)
            {
                var record = OwnOrder(context, orderNo);
                var order = record.Order;
                var status = body["status"]?.ToString();
                if (status != null)
                {
                    if (status != "cancelled")
                    {
                        throw new ShopFault(400, "PropertyConstraintViolationException", "An order's status can only be set to 'cancelled'.");
                    }
                    if (order.Status != OrderStatusEnum.Created && order.Status != OrderStatusEnum.New && order.Status != OrderStatusEnum.Open)
                    {
                        throw new ShopFault(400, "PropertyConstraintViolationException", "Order " + orderNo + " can no longer be cancelled.");
                    }
                    if (order.Status != OrderStatusEnum.Cancelled)
                    {
                        foreach (var item in order.ProductItems)
                        {
                            if (item.DeliveryMethod == DeliveryMethod.PickUpAtStore && item.InventoryId == BackendState.StoreInventoryId(item.FromStoreId))
                                _state.StoreStock[item.FromStoreId][item.ProductId] = _state.AvailableInStore(item.FromStoreId, item.ProductId) + (int)item.Quantity;
                            else
                                _state.Stock[item.ProductId] = _state.AvailableOnline(item.ProductId) + (int)item.Quantity;
                        }
                    }
                    order.Status = OrderStatusEnum.Cancelled;
                }
                var update = body.ToObject<SfOrder>(Serializer);
                if (body["c_authorizedPickupPersonEmail"] != null) order.AuthorizedPickupPersonEmail = update.AuthorizedPickupPersonEmail;
                if (body["c_authorizedPickupPersonFirstName"] != null) order.AuthorizedPickupPersonFirstName = update.AuthorizedPickupPersonFirstName;
                if (body["c_authorizedPickupPersonLastName"] != null) order.AuthorizedPickupPersonLastName = update.AuthorizedPickupPersonLastName;
                if (body["c_authorizedPickupPersonPhone"] != null) order.AuthorizedPickupPersonPhone = update.AuthorizedPickupPersonPhone;
                order.LastModified = DateTime.UtcNow;
                return Wire.Json(order);
            }
        }

        public async Task<IResult> AddNote(HttpContext context, string orderNo)
        {
            _customers.CheckClient(context);
            var body = await Wire.ReadAsync<Note>(context) ?? new Note();
            lock (_state.Gate)
            {
                var record = OwnOrder(context, orderNo);
                if (string.IsNullOrWhiteSpace(body.Text) && string.IsNullOrWhiteSpace(body.Subject))
                {
                    throw new ShopFault(400, "PropertyConstraintViolationException", "A note needs a subject or a text.");
                }
                record.Notes.Add(new Note { Id = "n" + _state.Next(), Subject = body.Subject, Text = body.Text, CreatedBy = "Customer", CreationDate = DateTime.UtcNow });
                return Wire.Json(record.Order);
            }
        }

        public IResult DeleteNote(HttpContext context, string orderNo, string noteId)
        {
            _customers.CheckClient(context);
            lock (_state.Gate)
            {
                var record = OwnOrder(context, orderNo);
                var note = record.Notes.FirstOrDefault(n => n.Id == noteId) ?? throw new ShopFault(404, "NoteNotFoundException", "No note '" + noteId + "'.");
                record.Notes.Remove(note);
                return Wire.Json(record.Order);
            }
        }

        public async Task<IResult> AddOrderPayment(HttpContext context, string orderNo)
        {
            _customers.CheckClient(context);
            var body = await Wire.ReadAsync<OrderPaymentInstrumentRequest>(context) ?? throw new ShopFault(400, "BodyDecodingException", "The payment instrument is missing.");
            lock (_state.Gate)
            {
                var caller = _customers.Caller(context);
                var order = OwnOrder(context, orderNo).Order;
                var instrument = Instrument(caller, body.PaymentMethodId, body.Amount, body.PaymentCard, body.CustomerPaymentInstrumentId,
                    body.GiftCardNumber ?? body.GiftCertificateCode, body.GiftCardPin, order.OrderTotal - (order.PaymentInstruments ?? new List<OrderPaymentInstrument>()).Sum(p => p.Amount));
                instrument.TransactionId = body.TransactionId;
                instrument.ApplePayToken = body.ApplePayToken;
                if (instrument.PaymentMethodId == PaymentMethodIdEnum.GiftCertificate)
                {
                    _state.GiftBalances[instrument.GiftCardNumber] = Wire.Money(_state.GiftBalances[instrument.GiftCardNumber] - instrument.Amount);
                }
                if (body.CreateCustomerPaymentInstrument && !caller.Guest && instrument.PaymentCard != null)
                {
                    caller.PaymentInstruments.Add(new CustomerPaymentInstrument { PaymentInstrumentId = BackendState.NewId(), PaymentMethodId = instrument.PaymentMethodId, PaymentCard = instrument.PaymentCard });
                }
                order.PaymentInstruments ??= new List<OrderPaymentInstrument>();
                order.PaymentInstruments.Add(instrument);
                SetPaymentStatus(order);
                return Wire.Json(order);
            }
        }

        public async Task<IResult> PatchOrderPayment(HttpContext context, string orderNo, string instrumentId)
        {
            _customers.CheckClient(context);
            var body = await Wire.ReadAsync<OrderPaymentInstrumentRequest>(context) ?? new OrderPaymentInstrumentRequest();
            lock (_state.Gate)
            {
                var order = OwnOrder(context, orderNo).Order;
                var old = order.PaymentInstruments?.FirstOrDefault(p => p.PaymentInstrumentId == instrumentId)
                    ?? throw new ShopFault(404, "PaymentInstrumentNotFoundException", "No payment instrument '" + instrumentId + "'.");
                if (body.Amount > 0)
                {
                    old.Amount = Wire.Money(body.Amount);
                }
                if (body.TransactionId != null) old.TransactionId = body.TransactionId;
                SetPaymentStatus(order);
                return Wire.Json(order);
            }
        }

        public IResult DeleteOrderPayment(HttpContext context, string orderNo, string instrumentId)
        {
            _customers.CheckClient(context);
            lock (_state.Gate)
            {
                var order = OwnOrder(context, orderNo).Order;
                var old = order.PaymentInstruments?.FirstOrDefault(p => p.PaymentInstrumentId == instrumentId)
                    ?? throw new ShopFault(404, "PaymentInstrumentNotFoundException", "No payment instrument '" + instrumentId + "'.");
                order.PaymentInstruments.Remove(old);
                SetPaymentStatus(order);
                return Wire.Json(order);
            }
        }

        public IResult OrderPaymentMethods(HttpContext context, string orderNo)
        {
            _customers.CheckClient(context);
            lock (_state.Gate)
            {
                OwnOrder(context, orderNo);
                return Wire.Json(Payments.Methods());
            }
        }

        /// <summary>POST order_search: the caller's orders matching the text query's phrase.</summary>
        public async Task<IResult> SearchOrders(HttpContext context)
        {
            _customers.CheckClient(context);
            var body = await Wire.ReadAsync<JObject>(context) ?? new JObject();
            var textQuery = body["query"]?["text_query"];
            var phrase = textQuery?["search_phrase"]?.ToString() ?? string.Empty;
            var fieldsToken = textQuery?["fields"];
            var fields = fieldsToken is JArray arr ? arr.Select(f => f.ToString()).ToList()
                : fieldsToken != null ? fieldsToken.ToString().Split(',', StringSplitOptions.RemoveEmptyEntries).Select(f => f.Trim()).ToList()
                : new List<string>();
            var start = Math.Max(0, body["start"]?.Value<int?>() ?? 0);
            var count = Math.Clamp(body["count"]?.Value<int?>() ?? 25, 1, 200);
            var ascending = string.Equals(body["sorts"]?.FirstOrDefault()?["sort_order"]?.ToString(), "asc", StringComparison.OrdinalIgnoreCase);
            lock (_state.Gate)
            {
                var caller = _customers.Caller(context);
                var orders = _state.Orders.Values.Where(o => o.OwnerId == caller.Customer.CustomerId).Select(o => o.Order)
                    .Where(o => phrase.Length == 0 || OrderFields(o, fields).Any(v => v != null && v.IndexOf(phrase, StringComparison.OrdinalIgnoreCase) >= 0));
                var sorted = (ascending ? orders.OrderBy(o => o.CreationDate) : orders.OrderByDescending(o => o.CreationDate)).ToList();
                var page = sorted.Skip(start).Take(count).ToList();
                return Wire.Json(new OrderSearchResult
                {
                    Count = page.Count,
                    Start = start,
                    Total = sorted.Count,
                    Hits = page.Select(o => new OrderSearchHit { Data = o, Relevance = 1 }).ToList()
                });
            }
        }

        private static IEnumerable<string> OrderFields(SfOrder o, List<string> fields)
        {
            bool Wants(string f) => fields.Count == 0 || fields.Contains(f);
            if (Wants("order_no")) yield return o.Id;
            if (Wants("customer_email")) yield return o.CustomerInfo?.Email;
            if (Wants("status")) yield return Payments.EnumValue(o.Status);
            if (Wants("product_name") || Wants("product_items.product_name"))
            {
                foreach (var item in o.ProductItems ?? new List<ProductItem>()) yield return item.ProductName;
            }
        }

        // ---- rules ----

        private Basket NewBasket(CustomerRecord caller)
        {
            var basket = new Basket
            {
                BasketId = BackendState.NewId(26),
                Currency = _state.Settings.Currency,
                ChannelType = ChannelTypeEnum.Storefront,
                Taxation = TaxationEnum.Net,
                CustomerInfo = CustomerInfo.FromCustomer(caller.Customer),
                ProductItems = new List<ProductItem>(),
                CouponItems = new List<CouponItem>(),
                PaymentInstruments = new List<OrderPaymentInstrument>(),
                Shipments = new List<Shipment>
                {
                    new Shipment { ShipmentId = DefaultShipmentId, ShipmentNo = _state.Next().ToString("D8", CultureInfo.InvariantCulture), ShippingMethod = MethodView(FindMethod("standard"), 0), DeliveryMethod = DeliveryMethod.ShipToAddress }
                },
                OrderPriceAdjustments = new List<PriceAdjustment>(),
                ShippingItems = new List<ShippingItem>()
            };
            basket.CustomerInfo.CustomerName = (caller.Customer.FirstName + " " + caller.Customer.LastName).Trim();
            return basket;
        }

        private void AddItem(Basket basket, ProductItem item, DeliveryMethod? deliveryMethod, string storeId)
        {
            if (item == null || string.IsNullOrWhiteSpace(item.ProductId))
            {
                throw new ShopFault(400, "InvalidProductItemException", "A product item needs a product_id.");
            }
            if (!_state.Products.TryGetValue(item.ProductId, out var product))
            {
                throw new ShopFault(400, "InvalidProductIdException", "No product with id '" + item.ProductId + "'.");
            }
            var quantity = item.Quantity == 0 ? 1 : item.Quantity;
            CheckQuantity(quantity);
            if (deliveryMethod == DeliveryMethod.PickUpAtStore)
            {
                if (storeId == null || _state.FindStore(storeId) == null)
                {
                    throw new ShopFault(400, "StoreNotFoundException", "Store pickup needs a known store id.");
                }
            }
            else if (product.InStoreOnly)
            {
                throw new ShopFault(400, "ProductItemNotAvailableException", product.Name + " is sold in store only.");
            }
            var shipmentId = item.ShipmentId ?? DefaultShipmentId;
            FindShipment(basket, shipmentId);
            var same = basket.ProductItems.FirstOrDefault(i => string.Equals(i.ProductId, product.Id, StringComparison.OrdinalIgnoreCase)
                                                               && i.DeliveryMethod == deliveryMethod
                                                               && (deliveryMethod == DeliveryMethod.PickUpAtStore ? i.FromStoreId == storeId : i.ShipmentId == shipmentId));
            var wanted = quantity + (same?.Quantity ?? 0);
            CheckStock(product.Id, wanted, deliveryMethod, storeId);
            if (same != null)
            {
                same.Quantity = wanted;
                return;
            }
            var added = new ProductItem
            {
                ItemId = BackendState.NewId(26),
                ProductId = product.Id,
                ProductName = product.Name,
                ItemText = product.Name,
                Quantity = quantity,
                ShipmentId = shipmentId,
                InventoryId = _state.Settings.InventoryId,
                TaxClassId = "standard"
            };
            basket.ProductItems.Add(added);
            SetDelivery(basket, added, deliveryMethod, storeId);
        }

        /// <summary>
        /// A pickup item goes into its store's pickup shipment (made on first use, with the
        /// pickup method and the store's address) and names the store it ships to; any other
        /// item leaves a pickup shipment for the default one.
        /// </summary>
        private void SetDelivery(Basket basket, ProductItem item, DeliveryMethod? method, string storeId)
        {
            var pickup = method == DeliveryMethod.PickUpAtStore;
            item.DeliveryMethod = method;
            item.FromStoreId = pickup ? storeId : null;
            item.ShipToLocationId = item.FromStoreId;
            if (pickup)
            {
                var shipment = basket.Shipments.FirstOrDefault(s => s.DeliveryMethod == DeliveryMethod.PickUpAtStore && s.FromStoreId == storeId);
                if (shipment == null)
                {
                    var store = _state.FindStore(storeId) ?? throw new ShopFault(400, "StoreNotFoundException", "Store pickup needs a known store id.");
                    shipment = new Shipment
                    {
                        ShipmentId = "s" + _state.Next(),
                        ShipmentNo = _state.Next().ToString("D8", CultureInfo.InvariantCulture),
                        ShippingMethod = MethodView(_state.Seed.ShippingMethods.First(m => m.StorePickup), 0),
                        DeliveryMethod = DeliveryMethod.PickUpAtStore,
                        FromStoreId = store.Id,
                        ShippingAddress = new OrderAddress
                        {
                            Id = BackendState.NewId(26),
                            Address1 = store.Address1,
                            City = store.City,
                            StateCode = store.StateCode,
                            PostalCode = store.PostalCode,
                            CountryCode = CountryCodeEnum.US
                        }
                    };
                    basket.Shipments.Add(shipment);
                }
                item.ShipmentId = shipment.ShipmentId;
            }
            else if (basket.Shipments.Any(s => s.ShipmentId == item.ShipmentId && s.DeliveryMethod == DeliveryMethod.PickUpAtStore))
            {
                item.ShipmentId = DefaultShipmentId;
            }
        }

        private static void CheckQuantity(decimal quantity)
        {
            if (quantity < 1 || quantity != Math.Floor(quantity) || quantity > 999)
            {
                throw new ShopFault(400, "InvalidProductItemQuantityException", "The quantity " + quantity.ToString(CultureInfo.InvariantCulture) + " is not valid.");
            }
        }

        private void CheckStock(string productId, decimal quantity, DeliveryMethod? deliveryMethod, string storeId)
        {
            var available = deliveryMethod != DeliveryMethod.PickUpAtStore ? _state.AvailableOnline(productId)
                : _state.Products.TryGetValue(productId, out var product) ? _state.AvailableForPickup(storeId, product) : 0;
            if (quantity > available)
            {
                var name = _state.Products.TryGetValue(productId, out var p) ? p.Name : productId;
                throw new ShopFault(400, "ProductItemNotAvailableException",
                    available <= 0 ? name + " is out of stock." : "Only " + available + " of " + name + " are available.");
            }
        }

        /// <summary>A coupon code is a live promotion's, or the caller's member-deal barcode or perk code.</summary>
        private void AddCoupon(Basket basket, string code, CustomerRecord caller)
        {
            if (string.IsNullOrWhiteSpace(code))
            {
                throw new ShopFault(400, "MissingCouponCodeException", "A coupon code is required.");
            }
            var now = DateTime.UtcNow;
            var promotion = _state.Seed.Promotions.FirstOrDefault(p => string.Equals(p.CouponCode, code.Trim(), StringComparison.OrdinalIgnoreCase));
            var member = MemberOf(caller);
            var perk = member != null && Integration.Perks(member).Any(p => p.Code == code.Trim());
            if (perk || member != null && _state.Seed.MemberDeals.Any(d => Integration.DealBarcode(member, d) == code.Trim()))
            {
                if (basket.CouponItems.Any(c => c.Code == code.Trim()))
                {
                    throw new ShopFault(400, "InvalidCouponCodeException", "The coupon code '" + code + "' is already in the basket.", new Arguments { CouponCode = code });
                }
                basket.CouponItems.Add(new CouponItem { Code = code.Trim(), CouponItemId = BackendState.NewId(26), IsPerkCoupon = perk });
                return;
            }
            if (promotion == null || promotion.Start > now || promotion.End < now)
            {
                throw new ShopFault(400, "InvalidCouponCodeException", "The coupon code '" + code + "' is not valid.", new Arguments { CouponCode = code });
            }
            if (basket.CouponItems.Any(c => string.Equals(c.Code, code.Trim(), StringComparison.OrdinalIgnoreCase)))
            {
                throw new ShopFault(400, "InvalidCouponCodeException", "The coupon code '" + code + "' is already in the basket.", new Arguments { CouponCode = code });
            }
            basket.CouponItems.Add(new CouponItem { Code = promotion.CouponCode, CouponItemId = BackendState.NewId(26) });
        }

        private MemberRecord MemberOf(CustomerRecord caller)
            => caller.Guest || caller.Customer.CRelateCustomerID == null ? null : _state.Member(caller.Customer.CRelateCustomerID);

        /// <summary>
        /// The perk codes sent become the basket's perk coupons; a code that is not one of the
        /// caller's perks is left out and flashed as not existing.
        /// </summary>
        private void ApplyCustomFields(Basket basket, Basket body, CustomerRecord caller)
        {
            if (body.PerkCouponCodes != null)
            {
                var owned = MemberOf(caller) is MemberRecord member ? Integration.Perks(member).Select(p => p.Code).ToHashSet() : new HashSet<string>();
                var codes = body.PerkCouponCodes.Distinct().ToList();
                basket.CouponItems.RemoveAll(c => c.IsPerkCoupon && !codes.Contains(c.Code));
                foreach (var code in codes.Where(c => !basket.CouponItems.Any(i => i.Code == c)))
                {
                    var coupon = new CouponItem { Code = code, CouponItemId = BackendState.NewId(26), IsPerkCoupon = true };
                    if (owned.Contains(code))
                    {
                        basket.CouponItems.Add(coupon);
                    }
                    else
                    {
                        basket.Flash ??= new List<Flash>();
                        basket.Flash.Add(new Flash { Type = "COUPON_CODE_NOT_EXISTS", Path = "$.c_perkCouponCodes", Message = "Perk code '" + code + "' does not exist.", Details = new FlashDetails { CouponItem = coupon } });
                    }
                }
                basket.PerkCouponCodes = basket.CouponItems.Where(c => c.IsPerkCoupon).Select(c => c.Code).ToList();
            }
            if (body.AuthorizedPickupPersonEmail != null) basket.AuthorizedPickupPersonEmail = body.AuthorizedPickupPersonEmail;
            if (body.AuthorizedPickupPersonFirstName != null) basket.AuthorizedPickupPersonFirstName = body.AuthorizedPickupPersonFirstName;
            if (body.AuthorizedPickupPersonLastName != null) basket.AuthorizedPickupPersonLastName = body.AuthorizedPickupPersonLastName;
            if (body.AuthorizedPickupPersonPhone != null) basket.AuthorizedPickupPersonPhone = body.AuthorizedPickupPersonPhone;
            if (body.StorePickupPersonEmail != null) basket.StorePickupPersonEmail = body.StorePickupPersonEmail;
            if (body.StorePickupPersonFirstName != null) basket.StorePickupPersonFirstName = body.StorePickupPersonFirstName;
            if (body.StorePickupPersonLastName != null) basket.StorePickupPersonLastName = body.StorePickupPersonLastName;
            if (body.StorePickupPersonPhone != null) basket.StorePickupPersonPhone = body.StorePickupPersonPhone;
            if (body.SourceCode != null) basket.SourceCode = body.SourceCode;
        }

        /// <summary>
        /// Totals: item price = unit price x quantity; coupons give order discounts; standard
        /// shipping is free over its threshold; tax on merchandise after discounts.
        /// </summary>
        public void Recalculate(Basket basket)
        {
            basket.Shipments.RemoveAll(s => s.DeliveryMethod == DeliveryMethod.PickUpAtStore && basket.ProductItems.All(i => i.ShipmentId != s.ShipmentId));
            foreach (var item in basket.ProductItems)
            {
                var product = _state.Products[item.ProductId];
                item.BasePrice = product.Price;
                item.Price = Wire.Money(product.Price * (double)item.Quantity);
                item.PriceAfterItemDiscount = item.Price;
                item.ProductName = product.Name;
                item.TaxRate = _state.Settings.TaxRate;
            }
            var subTotal = Wire.Money(basket.ProductItems.Sum(i => i.Price));
            basket.ProductSubTotal = subTotal;

            var adjustments = new List<PriceAdjustment>();
            var discount = 0.0;
            foreach (var coupon in basket.CouponItems)
            {
                var deal = coupon.IsPerkCoupon ? null : _state.DealOf(coupon.Code);
                if (coupon.IsPerkCoupon || deal != null)
                {
                    // A perk takes a dollar off; a deal its percent off the items in its category.
                    var off = coupon.IsPerkCoupon ? 1.0
                        : Wire.Money(basket.ProductItems.Where(i => _state.InCategory(_state.Products[i.ProductId], deal.Category)).Sum(i => i.Price) * deal.PercentOff / 100.0);
                    var taken = Wire.Money(Math.Min(off, subTotal - discount));
                    coupon.Valid = true;
                    coupon.StatusCode = taken > 0 ? StatusCodeEnum.Applied : StatusCodeEnum.NoApplicablePromotion;
                    if (taken <= 0)
                    {
                        continue;
                    }
                    discount += taken;
                    adjustments.Add(new PriceAdjustment
                    {
                        PriceAdjustmentId = "pa-" + coupon.CouponItemId,
                        PromotionId = coupon.IsPerkCoupon ? "pool-perk" : "deal-" + deal.OfferId,
                        CouponCode = coupon.Code,
                        ItemText = coupon.IsPerkCoupon ? "Pool Perk" : deal.Title,
                        Price = (float)-taken,
                        AppliedDiscount = new Discount { Type = TypeEnum.Amount, Amount = taken }
                    });
                    continue;
                }
                var promotion = _state.Seed.Promotions.FirstOrDefault(p => string.Equals(p.CouponCode, coupon.Code, StringComparison.OrdinalIgnoreCase));
                var applies = promotion != null && (!promotion.Threshold.HasValue || subTotal >= promotion.Threshold.Value) && subTotal > 0;
                coupon.Valid = promotion != null;
                coupon.StatusCode = applies ? StatusCodeEnum.Applied : StatusCodeEnum.NoApplicablePromotion;
                if (!applies)
                {
                    continue;
                }
                var amount = promotion.PercentOff.HasValue ? Wire.Money((subTotal - discount) * promotion.PercentOff.Value / 100.0) : Math.Min(promotion.AmountOff ?? 0, subTotal - discount);
                discount += amount;
                adjustments.Add(new PriceAdjustment
                {
                    PriceAdjustmentId = "pa-" + coupon.CouponItemId,
                    PromotionId = promotion.Id,
                    CouponCode = promotion.CouponCode,
                    ItemText = promotion.Name,
                    Price = (float)-amount,
                    AppliedDiscount = promotion.PercentOff.HasValue
                        ? new Discount { Type = TypeEnum.Percentage, Percentage = promotion.PercentOff.Value }
                        : new Discount { Type = TypeEnum.Amount, Amount = promotion.AmountOff ?? 0 }
                });
            }
            basket.OrderPriceAdjustments = adjustments;
            var productTotal = Wire.Money(Math.Max(0, subTotal - discount));
            basket.ProductTotal = productTotal;
            foreach (var item in basket.ProductItems)
            {
                item.PriceAfterOrderDiscount = subTotal == 0 ? 0 : Wire.Money(item.Price * productTotal / subTotal);
                item.TaxBasis = item.PriceAfterOrderDiscount;
                // Tax here is one flat rate from the seed settings on every item, and shipping is
                // never taxed; the storefront instead computes tax from its own tax rules for each
                // tax class and address.
                item.Tax = Wire.Money(item.TaxBasis * _state.Settings.TaxRate);
                item.AdjustedTax = item.Tax;
            }

            var shippingItems = new List<ShippingItem>();
            double shippingTotal = 0, shippingBefore = 0;
            foreach (var shipment in basket.Shipments)
            {
                var items = basket.ProductItems.Where(i => i.ShipmentId == shipment.ShipmentId).ToList();
                var merchandise = Wire.Money(items.Sum(i => i.PriceAfterOrderDiscount));
                var method = FindMethod(shipment.ShippingMethod?.Id ?? "standard");
                var listPrice = items.Count == 0 || items.All(i => i.DeliveryMethod == DeliveryMethod.PickUpAtStore) ? 0 : method.Price;
                var charged = method.FreeOver.HasValue && merchandise >= method.FreeOver.Value ? 0 : listPrice;
                shipment.ShippingMethod = MethodView(method, merchandise);
                shipment.ProductSubTotal = Wire.Money(items.Sum(i => i.Price));
                shipment.ProductTotal = merchandise;
                shipment.MerchandizeTotalTax = Wire.Money(items.Sum(i => i.Tax));
                shipment.AdjustedMerchandizeTotalTax = shipment.MerchandizeTotalTax;
                shipment.ShippingTotal = charged;
                shipment.ShippingTotalTax = 0;
                shipment.TaxTotal = shipment.MerchandizeTotalTax;
                shipment.ShipmentTotal = Wire.Money(merchandise + charged + shipment.TaxTotal);
                shippingTotal += charged;
                shippingBefore += listPrice;
                if (items.Count > 0)
                {
                    shippingItems.Add(new ShippingItem
                    {
                        ItemId = "ship-" + shipment.ShipmentId,
                        ShipmentId = shipment.ShipmentId,
                        ItemText = method.Name,
                        BasePrice = listPrice,
                        Price = listPrice,
                        PriceAfterItemDiscount = charged
                    });
                }
            }
            basket.ShippingItems = shippingItems;
            basket.ShippingTotal = Wire.Money(shippingTotal);
            basket.ShippingBeforeDiscounts = Wire.Money(shippingBefore);
            basket.ShippingDiscount = Wire.Money(shippingBefore - shippingTotal);
            basket.ShippingTotalTax = 0;
            basket.AdjustedShippingTotalTax = 0;
            basket.MerchandizeTotalTax = Wire.Money(productTotal * _state.Settings.TaxRate);
            basket.AdjustedMerchandizeTotalTax = basket.MerchandizeTotalTax;
            basket.TaxTotal = basket.MerchandizeTotalTax;
            basket.OrderTotal = Wire.Money(productTotal + basket.ShippingTotal + basket.TaxTotal);
            basket.InventoryReservationExpiry = DateTime.UtcNow.AddMinutes(30);
        }

        private IResult Change(HttpContext context, string basketId, Action<Basket> change) => Change(context, basketId, (b, _) => change(b));

        private IResult Change(HttpContext context, string basketId, Action<Basket, CustomerRecord> change)
        {
            lock (_state.Gate)
            {
                var caller = _customers.Caller(context);
                var basket = Own(context, basketId);
                // Work on a copy so a refused change leaves the basket as it was.
                var copy = JsonConvert.DeserializeObject<Basket>(JsonConvert.SerializeObject(basket, Wire.Settings), Wire.Settings);
                copy.Flash = null;
                change(copy, caller);
                Recalculate(copy);
                _state.Baskets[basketId].Basket = copy;
                return Wire.Json(copy);
            }
        }

        private Basket Own(HttpContext context, string basketId)
        {
            var caller = _customers.Caller(context);
            if (!_state.Baskets.TryGetValue(basketId ?? string.Empty, out var record) || record.OwnerId != caller.Customer.CustomerId)
            {
                throw new ShopFault(404, "BasketNotFoundException", "No basket with id '" + basketId + "'.");
            }
            return record.Basket;
        }

        private OrderRecord OwnOrder(HttpContext context, string orderNo)
        {
            var caller = _customers.Caller(context);
            if (!_state.Orders.TryGetValue(orderNo ?? string.Empty, out var record) || record.OwnerId != caller.Customer.CustomerId)
            {
                throw new ShopFault(404, "OrderNotFoundException", "No order with number '" + orderNo + "'.");
            }
            return record;
        }

        private static ProductItem FindItem(Basket basket, string itemId)
            => basket.ProductItems.FirstOrDefault(i => i.ItemId == itemId)
               ?? throw new ShopFault(404, "ProductItemNotFoundException", "No product item '" + itemId + "'.");

        private static Shipment FindShipment(Basket basket, string shipmentId)
            => basket.Shipments.FirstOrDefault(s => s.ShipmentId == shipmentId)
               ?? throw new ShopFault(404, "ShipmentNotFoundException", "No shipment '" + shipmentId + "'.", new Arguments { ShipmentId = shipmentId });

        private static PriceAdjustment FindAdjustment(Basket basket, string id)
            => basket.OrderPriceAdjustments?.FirstOrDefault(a => a.PriceAdjustmentId == id)
               ?? throw new ShopFault(404, "PriceAdjustmentIdNotFoundException", "No price adjustment '" + id + "'.");

        private SeedShippingMethod FindMethod(string id)
            => _state.Seed.ShippingMethods.FirstOrDefault(m => string.Equals(m.Id, id, StringComparison.OrdinalIgnoreCase))
               ?? throw new ShopFault(400, "InvalidShippingMethodIdException", "No shipping method '" + id + "'.");

        private static ShippingMethod MethodView(SeedShippingMethod m, double merchandise) => new ShippingMethod
        {
            Id = m.Id,
            Name = m.Name,
            Description = m.Description,
            Price = m.FreeOver.HasValue && merchandise >= m.FreeOver.Value ? 0 : m.Price,
            CStorePickupEnabled = m.StorePickup,
            ShippingPromotions = m.FreeOver.HasValue
                ? new List<ShippingPromotion> { new ShippingPromotion { PromotionId = "free-" + m.Id, PromotionName = "Free " + m.Name, CalloutMsg = "Free over $" + m.FreeOver.Value.ToString("F0", CultureInfo.InvariantCulture) } }
                : null
        };

        private OrderAddress ResolveAddress(CustomerRecord caller, OrderAddress body, string customerAddressId)
        {
            if (!string.IsNullOrEmpty(customerAddressId))
            {
                if (caller.Guest)
                {
                    throw new ShopFault(400, "CustomerAddressIdNotApplicableException", "A guest has no address book.");
                }
                var saved = caller.Addresses.FirstOrDefault(a => string.Equals(a.AddressId, customerAddressId, StringComparison.OrdinalIgnoreCase))
                    ?? throw new ShopFault(400, "InvalidCustomerAddressIdException", "No customer address '" + customerAddressId + "'.");
                return OrderAddress.FromCustomerAddress(saved);
            }
            if (body == null || string.IsNullOrWhiteSpace(body.Address1) || string.IsNullOrWhiteSpace(body.City) || string.IsNullOrWhiteSpace(body.PostalCode))
            {
                throw new ShopFault(400, "AddressNotFoundException", "An address needs address1, city and postal_code.");
            }
            body.Id ??= BackendState.NewId(26);
            body.FullName ??= (body.FirstName + " " + body.LastName).Trim();
            return body;
        }

        private static OrderAddress Copy(OrderAddress a) => JsonConvert.DeserializeObject<OrderAddress>(JsonConvert.SerializeObject(a, Wire.Settings), Wire.Settings);

        private OrderPaymentInstrument Instrument(CustomerRecord caller, PaymentMethodIdEnum method, double amount, PaymentCardBase card,
            string customerInstrumentId, string giftCode, string giftPin, double remaining, PaymentCard keepCard = null)
        {
            Payments.CheckMethod(method);
            var instrument = new OrderPaymentInstrument
            {
                PaymentInstrumentId = BackendState.NewId(26),
                PaymentMethodId = method,
                Amount = Wire.Money(amount > 0 ? amount : Math.Max(0, remaining))
            };
            switch (method)
            {
                case PaymentMethodIdEnum.CreditCard:
                    if (!string.IsNullOrEmpty(customerInstrumentId))
                    {
                        instrument.PaymentCard = ShopCustomers.FindInstrument(caller, customerInstrumentId).PaymentCard;
                    }
                    else
                    {
                        instrument.PaymentCard = keepCard ?? Payments.CheckCard(card);
                    }
                    break;
                case PaymentMethodIdEnum.GiftCertificate:
                    var gift = _state.Seed.GiftCertificates.FirstOrDefault(g => g.Code == giftCode);
                    if (gift == null)
                    {
                        throw new ShopFault(404, "GiftCertificateNotFoundException", "No gift card '" + giftCode + "'.");
                    }
                    if (gift.Pin != giftPin)
                    {
                        throw Payments.HookFault(400, "The gift card number and PIN do not match.");
                    }
                    var balance = _state.GiftBalances[gift.Code];
                    if (amount <= 0)
                    {
                        instrument.Amount = Wire.Money(Math.Min(balance, Math.Max(0, remaining)));
                    }
                    if (instrument.Amount > balance + 0.001)
                    {
                        throw Payments.HookFault(400, "The gift card balance is " + balance.ToString("F2", CultureInfo.InvariantCulture) + ".");
                    }
                    instrument.GiftCardNumber = gift.Code;
                    instrument.GiftCardPin = giftPin;
                    instrument.MaskedGiftCertificateCode = Payments.Mask(gift.Code);
                    break;
            }
            instrument.AuthorizationStatus = new Status { Code = "OK", IntStatus = 0, Message = "Authorized" };
            return instrument;
        }

        private static void SetPaymentStatus(SfOrder order)
        {
            var paid = Wire.Money((order.PaymentInstruments ?? new List<OrderPaymentInstrument>()).Sum(p => p.Amount));
            if (order.Status == OrderStatusEnum.Cancelled)
            {
                return;
            }
            if (paid + 0.001 >= order.OrderTotal)
            {
                order.PaymentStatus = PaymentStatusEnum.Paid;
                order.Status = OrderStatusEnum.New;
                order.ConfirmationStatus = ConfirmationStatusEnum.Confirmed;
            }
            else
            {
                order.PaymentStatus = paid > 0 ? PaymentStatusEnum.Partpaid : PaymentStatusEnum.Notpaid;
                order.Status = OrderStatusEnum.Created;
                order.ConfirmationStatus = ConfirmationStatusEnum.Notconfirmed;
            }
        }

        private static DeliveryMethod? ParseDeliveryMethod(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            foreach (DeliveryMethod m in Enum.GetValues(typeof(DeliveryMethod)))
            {
                if (string.Equals(Payments.EnumValue(m), value, StringComparison.OrdinalIgnoreCase))
                {
                    return m;
                }
            }
            throw new ShopFault(400, "MalformedParameterException", "Unknown delivery method '" + value + "'.");
        }
    }
}
