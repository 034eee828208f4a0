// Stand-in for the storefront's smart-order-refill subscriptions (OCAPI shop style, under
// customers/{id}/subscriptions): a customer's subscriptions and the pause, skip, reactivate and
// cancel actions and the shipping address, each computed from the subscription's state and answered with the customer's
// updated subscriptions.
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Backend
{
    /// <summary>
    /// Serves a customer's refill subscriptions from the in-memory records, checking the client and
    /// the caller through the shared ShopCustomers under the same Gate lock. Act runs one named
    /// action on a subscription, stamps LastUpdate, copies the new refill date into every product's
    /// NextDeliveryDate, and answers with the whole customer view from View, not with the one
    /// subscription. Advance moves a date on by the first product's interval, in weeks when its
    /// unit starts with "week" and in months otherwise, with at least 1 unit.
    /// </summary>
    public sealed class ShopSubscriptions
    {
        private readonly BackendState _state;
        private readonly ShopCustomers _customers;

        public ShopSubscriptions(BackendState state, ShopCustomers customers)
        {
            _state = state;
            _customers = customers;
        }

        /// <summary>A new subscription for a seeded product, its first refill one interval from now.</summary>
        public static SorSubscription Create(CustomerRecord owner, SeedSubscription seeded, DateTime now)
        {
            var product = new SorProduct
            {
                ProductId = seeded.ProductId,
                QuantitySelected = seeded.Quantity,
                DeliveryInterval = seeded.Interval,
                Intervalunit = seeded.IntervalUnit
            };
            var subscription = new SorSubscription
            {
                SubscriptionId = "sub" + BackendState.NewId(15),
                Type = "SOR",
                Renewal = true,
                Status = SubscriptionStatusEnum.Scheduled,
                CustomerNo = owner.Customer.CustomerNo,
                CreatedAt = now,
                LastUpdate = now,
                NextRefillDate = Advance(now, product),
                Products = new System.Collections.Generic.List<SorProduct> { product }
            };
            product.NextDeliveryDate = subscription.NextRefillDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            return subscription;
        }

        public IResult List(HttpContext context, string customerId)
        {
            _customers.CheckClient(context);
            lock (_state.Gate)
            {
                return Wire.Json(View(_customers.Self(context, customerId)));
            }
        }

        public IResult Get(HttpContext context, string customerId, string subscriptionId)
        {
            _customers.CheckClient(context);
            lock (_state.Gate)
            {
                return Wire.Json(Find(_customers.Self(context, customerId), subscriptionId));
            }
        }

        public async Task<IResult> Act(HttpContext context, string customerId, string subscriptionId, string action)
        {
            _customers.CheckClient(context);
            var body = await Wire.ReadAsync<JObject>(context) ?? new JObject();
            lock (_state.Gate)
            {
                var record = _customers.Self(context, customerId);
                var subscription = Find(record, subscriptionId);
                var now = DateTime.UtcNow;
                switch (action)
                {
                    case "pause":
                        Require(subscription, "pause", SubscriptionStatusEnum.Paused, SubscriptionStatusEnum.Canceled);
                        subscription.Status = SubscriptionStatusEnum.Paused;
                        subscription.PausedDate = now;
                        subscription.NoOfPauses++;
                        break;
                    case "skip":
                        Require(subscription, "skip", SubscriptionStatusEnum.Paused, SubscriptionStatusEnum.Canceled);
                        subscription.Status = SubscriptionStatusEnum.Skipped;
                        subscription.SkipDate = subscription.NextRefillDate;
                        subscription.NoOfSkips++;
                        subscription.NextRefillDate = Advance(subscription.NextRefillDate, subscription.Products?.FirstOrDefault());
                        break;
                    case "reactivate":
                        if (subscription.Status != SubscriptionStatusEnum.Paused && subscription.Status != SubscriptionStatusEnum.Canceled
                            && subscription.Status != SubscriptionStatusEnum.Skipped)
                        {
                            throw new ShopFault(400, "InvalidSubscriptionStateException", "Only a paused, skipped or cancelled subscription can be reactivated.");
                        }
                        var request = body.ToObject<ReactivateSubscription>();
                        foreach (var product in subscription.Products ?? new System.Collections.Generic.List<SorProduct>())
                        {
                            if (request.Interval > 0)
                                product.DeliveryInterval = request.Interval;
                            if (request.Quantity > 0)
                                product.QuantitySelected = request.Quantity;
                        }
                        subscription.Status = SubscriptionStatusEnum.Scheduled;
                        subscription.NextRefillDate = request.StartDate > now ? request.StartDate : Advance(now, subscription.Products?.FirstOrDefault());
                        break;
                    case "cancel":
                        Require(subscription, "cancel", SubscriptionStatusEnum.Canceled);
                        subscription.Status = SubscriptionStatusEnum.Canceled;
                        subscription.ValidUntil = now;
                        break;
                    case "shipping_address":
                        Require(subscription, "change its address", SubscriptionStatusEnum.Canceled);
                        var address = body["address"]?.ToObject<CustomerAddress>()
                                      ?? throw new ShopFault(400, "BodyDecodingException", "The address is missing.");
                        subscription.ShippingAddress = new SorAddress
                        {
                            FirstName = address.FirstName,
                            LastName = address.LastName,
                            Address1 = address.Address1,
                            Address2 = address.Address2,
                            City = address.City,
                            StateCode = address.StateCode,
                            PostalCode = address.PostalCode,
                            CountryCode = Payments.EnumValue(address.CountryCode),
                            Phone = address.Phone
                        };
                        break;
                    default:
                        throw new ShopFault(404, "NotFoundException", "No subscription action '" + action + "'.");
                }
                subscription.LastUpdate = now;
                foreach (var product in subscription.Products ?? new System.Collections.Generic.List<SorProduct>())
                {
                    product.NextDeliveryDate = subscription.NextRefillDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
                return Wire.Json(View(record));
            }
        }

        private static void Require(SorSubscription subscription, string action, params SubscriptionStatusEnum[] refused)
        {
            if (refused.Contains(subscription.Status))
            {
                throw new ShopFault(400, "InvalidSubscriptionStateException", "A " + subscription.Status.ToString().ToLowerInvariant() + " subscription cannot " + action + ".");
            }
        }

        private static SorSubscription Find(CustomerRecord record, string subscriptionId)
        {
            return record.Subscriptions.FirstOrDefault(s => string.Equals(s.SubscriptionId, subscriptionId, StringComparison.Ordinal))
                   ?? throw new ShopFault(404, "SubscriptionNotFoundException", "No subscription with id '" + subscriptionId + "'.");
        }

        /// <summary>The next refill after a date: the product's interval in weeks or months.</summary>
        private static DateTime Advance(DateTime from, SorProduct product)
        {
            var interval = Math.Max(1, product?.DeliveryInterval ?? 1);
            return (product?.Intervalunit ?? "month").StartsWith("week", StringComparison.OrdinalIgnoreCase)
                ? from.AddDays(7 * interval)
                : from.AddMonths(interval);
        }

        /// <summary>The customer as the subscription actions answer: profile plus subscriptions.</summary>
        private static Subscription View(CustomerRecord record)
        {
            var customer = record.Customer;
            var active = record.Subscriptions.Where(s => s.Status != SubscriptionStatusEnum.Canceled).ToList();
            return new Subscription
            {
                CustomerId = customer.CustomerId,
                CustomerNo = customer.CustomerNo,
                Email = customer.Email,
                Login = customer.Login,
                FirstName = customer.FirstName,
                LastName = customer.LastName,
                PhoneHome = customer.PhoneHome,
                Enabled = customer.Enabled,
                CreationDate = customer.CreationDate ?? DateTime.UtcNow,
                LastModified = customer.LastModified,
                SorSubscriptions = record.Subscriptions.ToList(),
                HasSmartOrderRefill = record.Subscriptions.Count > 0,
                HasActiveSubscriptions = active.Any(s => s.Status != SubscriptionStatusEnum.Paused),
                HasStandBySubscriptions = active.Any(s => s.Status == SubscriptionStatusEnum.Paused)
            };
        }
    }
}
