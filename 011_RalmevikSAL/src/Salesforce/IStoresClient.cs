/*
 * Declares async store lookups: a search by coordinates or by country and postal code, lookups by
 * one or many ids, and product availability per store or near a point.
 */
using Ralmevik.DTO.Salesforce;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Ralmevik.SAL.Salesforce
{
	public interface IStoresClient
	{
		/// <summary>
		/// Every filter here is optional, distanceUnit defaults to "mi", and start and count are
		/// nullable.
		/// </summary>
		Task<StoreResult> GetStoresAsync(double? latitude = null, double? longitude = null, string countryCode = null, string postalCode = null, string distanceUnit = "mi", double? maxDistance = null, int? start = null, int? count = null, CancellationToken token = default);
		Task<Store> GetStoreByIdAsync(string id, CancellationToken token = default);
		Task<Store> GetProductAvailabilityByStoreIdAsync(string id, string productId, CancellationToken token = default);
		Task<StoreResult> GetStoresByIdsAsync(List<string> ids, CancellationToken token = default);
		/// <summary>
		/// Latitude and longitude are required here, while the plain store search accepts them as
		/// null.
		/// </summary>
		Task<StoreResult> GetStoreProductAvailabilityAsync(string productId, double latitude, double longitude, string countryCode = null, string postalCode = null, string distanceUnit = "mi", double? maxDistance = null, int? start = null, int? count = null, CancellationToken token = default);
	}
}
