/*
 * Reads a catalog product: its first image link, with a bundled placeholder as fallback; highlight
 * bodies joined as HTML; orderable variant ids; shipping restrictions; and stock or pickup
 * availability for a delivery method and store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevik.DTO.Salesforce;
using Newtonsoft.Json;
using Ralmevik.DTO.Enums;

namespace Ralmevik.Core.Tools.Extensions
{
	public static class ProductExtensions
	{
		public static string ToImageLink(this Product product)
		{
			// Falls back to the bundled blank-product resource when any step of the image chain is
			// null or empty.
			return product?.ImageGroups?.FirstOrDefault()?.Images?.FirstOrDefault()?.Link
				   ?? @"res:ic_blankproduct";
		}
		public static string GetCHighlightsHtmlString(this Product product)
		{
			var descriptionString = "";
			// Each entry is a JSON string deserialized to a CHighlight. Each body is followed by
			// two <br/> breaks. A null list skips the loop and gives an empty string.
			for (int i = 0; i < product.CHighlights?.Count; i++)
			{
				var desc = JsonConvert.DeserializeObject<CHighlight>(product.CHighlights[i]);
				if (i == 0)
				{
					descriptionString = desc.Body + "<br/><br/>";
				}
				else
				{
					descriptionString = descriptionString + desc.Body + "<br/><br/>";
				}
			}
			return descriptionString;
		}

		public static bool IsOutOfStock(this Product product, DeliveryMethod? deliveryMethod = null, Store store = null)
		{
			// Shipping, or no method at all, depends only on ATS: missing inventory or an ATS of
			// zero counts as out of stock.
			if (deliveryMethod == null || deliveryMethod == DeliveryMethod.ShipToAddress)
			{
				if (product.Inventory == null)
				{
					return true;
				}

				if (product.Inventory.Ats == 0)
				{
					return true;
				}

				return false;
			}

			// Any other method needs a store with BOPIS enabled. In-store availability then means
			// in stock; otherwise only an ATS of zero means out of stock, so missing inventory
			// counts as in stock.
			if (store?.EnableBopis != true)
			{
				return true;
			}

			if (product.Availability?.AvailableInStore == true)
			{
				return false;
			}

			return product.Inventory?.Ats == 0;
		}

		public static bool HasShippingStateRestrictions(this Product product)
		{
			return product.RestrictedStates?.Any() == true;
		}

		public static bool HasShippingZipcodeRestrictions(this Product product)
		{
			return product.RestrictedZipCodes?.Any() == true;
		}

		public static string GetFirstOrderableVariantOrDefault(this Product product)
		{
			if (product.Variants == null || !product.Variants.Any())
			{
				return null;
			}

			// Null when there are no variants or none is orderable.
			return product.Variants.FirstOrDefault(x => x.Orderable)?.ProductId;
		}

		public static List<string> GetOrderableVariants(this Product product)
		{
			if (product.Variants == null || !product.Variants.Any())
			{
				return new List<string>();
			}

			return product.Variants.Where(x => x.Orderable).Select(x => x.ProductId).ToList();
		}

		public static bool IsAvailableToday(this Product product, Store store = null)
		{
			// Pickup today requires stock for pickup at the given store and a pickup date equal to
			// Strings.Today, ignoring case.
			if (product.IsOutOfStock(DeliveryMethod.PickUpAtStore, store))
			{
				return false;
			}

			if (product.Availability == null)
			{
				return false;
			}

			return !string.IsNullOrEmpty(product.Availability.PickupDate) &&
				Strings.Today.Equals(product.Availability.PickupDate, StringComparison.InvariantCultureIgnoreCase);
		}

		public static bool AvailableForStorePickup(this Product product)
		{
			// Accepts either the Today or the Later label. Stock and store settings are not
			// checked here.
			return product.Availability != null && !string.IsNullOrEmpty(product.Availability.PickupDate) && (
				Strings.Today.Equals(product.Availability.PickupDate, StringComparison.InvariantCultureIgnoreCase) ||
				Strings.Later.Equals(product.Availability.PickupDate, StringComparison.InvariantCultureIgnoreCase));
		}
	}
}
