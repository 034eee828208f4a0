/*
 * Derives amounts and pickup details from an order. Discounts and gift card totals are sums
 * returned as positive values. Store pickup helpers look at shipments whose delivery method is
 * pick up at store or ship to store. Most helpers treat a null adjustment or instrument list as
 * empty, but Shipments must be non-null.
 */
using System;
using System.Linq;
using Ralmevik.Core.Models;
using Ralmevik.DTO.Salesforce;
using Ralmevik.DTO.Enums;

namespace Ralmevik.Core.Tools.Extensions
{
	public static class OrderExtension
	{
		public static float GetOrderDiscount(this Order order)
		{
			// Order-level adjustments are negative prices, so the absolute sum is the discount:
			// for example, -5 and -2.5 give 7.5. A null list gives 0.
			var orderCartOrderAdjustment = order.OrderPriceAdjustments?.Sum(x => x.Price) ?? 0;
			return Math.Abs(orderCartOrderAdjustment);
		}

		public static float GetProductDiscount(this Order order)
		{
			// Flattens the adjustments of all product items, skipping items whose list is null. A
			// null item list gives 0.
			var orderCartProductAdjustment = order.ProductItems
				?.Where(x => x.PriceAdjustments != null)
				.SelectMany(x => x.PriceAdjustments)
				.Sum(x => x.Price) ?? 0;
			return Math.Abs(orderCartProductAdjustment);
		}

		public static bool PaymentWasAuthorizedForPayment(this Order order, string paymentInstrumentId)
		{
			var paymentInstrument = order?.PaymentInstruments?.FirstOrDefault(x => x.PaymentInstrumentId == paymentInstrumentId);
			// True only when the matching instrument has a status whose IntStatus is 0. A null
			// order, no matching id or a missing status gives false.
			return paymentInstrument?.AuthorizationStatus?.IntStatus == 0;
		}

		/// <summary>
		/// Only gift certificate instruments count. Null amounts are ignored by the nullable Sum,
		/// and a null instrument list gives 0.
		/// </summary>
		public static double SumGiftCardAmounts(this Order order) => Math.Abs(order.PaymentInstruments?
			.Where(x => x.PaymentMethodId == PaymentMethodIdEnum.GiftCertificate)
			.Sum(x => x?.Amount)
			?? 0);

		public static Contact GetStorePickupContact(this Order basket)
		{
			Shipment storeShipment = null;

			// Every store shipment must have an address with first name, last name and phone. If
			// any one lacks these, the result is null, even when another store shipment is
			// complete. When several store shipments qualify, the last one supplies the contact.
			foreach (var shipment in basket.Shipments)
			{
				if (shipment.DeliveryMethod != DeliveryMethod.PickUpAtStore && shipment.DeliveryMethod != DeliveryMethod.ShipToStore)
				{
					continue;
				}

				if (shipment.ShippingAddress is null)
				{
					return null;
				}

				if (string.IsNullOrEmpty(shipment.ShippingAddress.FirstName) ||
					string.IsNullOrEmpty(shipment.ShippingAddress.LastName) ||
					string.IsNullOrEmpty(shipment.ShippingAddress.Phone))
				{
					return null;
				}

				storeShipment = shipment;
			}

			if (storeShipment is not null)
			{
				return new Contact
				{
					FirstName = storeShipment.ShippingAddress.FirstName,
					LastName = storeShipment.ShippingAddress.LastName,
					Phone = storeShipment.ShippingAddress.Phone
				};
			}

			return null;
		}

		public static bool HasPickupPerson(this Order order)
		{
			// A pickup person counts only when some item is not ship-only and an authorized first
			// name is set.
			return !order.HasShipItemsOnly() && !string.IsNullOrEmpty(order.AuthorizedPickupPersonFirstName);
		}

		public static bool HasShipItemsOnly(this Order order)
		{
			// Compares the count of ship-to-address or unset items with the total. A null item
			// list makes both sides null, so the result is true. An empty list also gives true.
			return order.ProductItems
				?.Where(x => x.DeliveryMethod == DeliveryMethod.ShipToAddress || x.DeliveryMethod == null)
				.Count() == order.ProductItems?.Count;
		}

		public static bool IsReadyForStorePickup(this Order order)
		{
			// Only the first store shipment is read. Its message must contain "Item Available" as
			// whole words, ignoring case.
			var storeShipment = order.Shipments.FirstOrDefault(x =>
				x.DeliveryMethod == DeliveryMethod.PickUpAtStore || x.DeliveryMethod == DeliveryMethod.ShipToStore);

			if (string.IsNullOrEmpty(storeShipment?.StorePickupMessage))
			{
				return false;
			}

			var regex = new System.Text.RegularExpressions.Regex(@"\b(Item Available)\b",
				System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			return regex.IsMatch(storeShipment.StorePickupMessage);
		}
	}
}
