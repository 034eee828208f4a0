/*
 * Serves the customer's account data, with most calls taking the customer id from the current
 * session. Profile, password, payment card, address and order calls go to the Salesforce customer
 * client, while notification settings go to the Ralmevik API. Payment card lists and the first
 * address page are read through the base service's cache. Each create, update or delete of those
 * items first invalidates the matching list key so the next read goes back to the server. Updating
 * the profile also writes the returned customer into the session and persists that session to
 * secure storage.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Plugin.Messenger;
using Ralmevik.SAL;
using Ralmevik.SAL.Salesforce;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.SAL.Models;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools;
using Microsoft.Extensions.Caching.Memory;
using Ralmevik.DTO;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Responses;
using Ralmevik.Core.Models;
using Customer = Ralmevik.DTO.Salesforce.Customer;
using Order = Ralmevik.DTO.Salesforce.Order;

namespace Ralmevik.Core.Services
{
	public class CustomerService : BaseService, ICustomerService
	{
		private readonly ISessionProvider _sessionProvider;
        private readonly ISecureStorageProvider _secureStorage;
		private readonly ISalesforceApi _salesforceApi;
		private readonly IRalmevikApi _ralmevikApi;

		public CustomerService(
			IRalmevikApi ralmevikApi,
			ISalesforceApi salesforceApi,
			ISecureStorageProvider secureStorage,
			ISessionProvider sessionProvider,
			IRootStore rootStore,
			IMemoryCache memoryCache
			) : base(rootStore, memoryCache)
        {
			_sessionProvider = sessionProvider;
            _secureStorage = secureStorage;
            _salesforceApi = salesforceApi;
			_ralmevikApi = ralmevikApi;
        }

		public async Task<Customer> UpdateCustomerAsync(Customer customer, CancellationToken token = default)
		{
			// The server's returned customer, not the argument, is what goes into the session, so
			// fields the server fills or changes are kept; if this call throws, the session is
			// left untouched.
			var updatedCustomer = await _salesforceApi.CustomerClient.UpdateCustomerAsync(customer.CustomerId, customer, token).ConfigureAwait(false);

			var session = _sessionProvider.Session;
			session.Customer = updatedCustomer;
            session.CustomerId = updatedCustomer.CustomerId;

			// The mutated session is persisted under the "Session" key only after the in-memory
			// session is updated, so the stored copy matches it.
			await _secureStorage.StoreAsync("Session", session).ConfigureAwait(false);
			
			return updatedCustomer;
		}

		public async Task ResetCustomerPasswordAsync(string oldPassword, string newPassword, CancellationToken token = default)
		{
			var request = new PasswordChangeRequest()
			{
				CurrentPassword = oldPassword,
				Password = newPassword,
			};
			await _salesforceApi.CustomerClient.UpdatePasswordAsync(_sessionProvider.Session.CustomerId, request);
		}

		public Task<CustomerPaymentInstrumentResult> GetPaymentCardsAsync(
			CancellationToken token = default, bool invalidateCache = false)
		{
			if (invalidateCache)
			{
				// Dropping the entry here makes the following cache lookup go to the server for a
				// fresh list.
				InvalidateCacheEntry(CachingConfiguration.GetPaymentListKey(_sessionProvider.Session.CustomerId));
			}

			return GetFromCacheOrRequestAsync(
				CachingConfiguration.GetPaymentListKey(_sessionProvider.Session.CustomerId),
				() => _salesforceApi.CustomerClient.GetAllPaymentInstrumentsAsync(_sessionProvider.Session.CustomerId,
					token: token),
				CachingConfiguration.PaymentListExpiration);
		}
		
		public Task<CustomerPaymentInstrument> CreatePaymentCardAsync(
			CustomerPaymentInstrumentRequest customerPaymentInstrument, CancellationToken token = default)
		{
			// The list entry is invalidated before the request starts, so it is cleared even if
			// the create fails, and the next GetPaymentCardsAsync call refetches.
			InvalidateCacheEntry(CachingConfiguration.GetPaymentListKey(_sessionProvider.Session.CustomerId));
			
			return _salesforceApi.CustomerClient.CreatePaymentInstrumentAsync(_sessionProvider.Session.CustomerId, customerPaymentInstrument, token);
		}

		public Task DeletePaymentCardAsync(string paymentInstrumentId, CancellationToken token = default)
		{
			InvalidateCacheEntry(CachingConfiguration.GetPaymentListKey(_sessionProvider.Session.CustomerId));

			return _salesforceApi.CustomerClient.DeletePaymentInstrumentAsync(_sessionProvider.Session.CustomerId, paymentInstrumentId, token);
		}

		public async Task<IPaginationInfo<CustomerAddress>> GetAllAddressesAsync(
			int pageNumber = 1, int pageSize = 10, bool invalidateCache = false)
		{
			if (invalidateCache)
			{
				InvalidateCacheEntry(CachingConfiguration.GetAddressListKey(_sessionProvider.Session.CustomerId));
			}

			// pageNumber is 1-based: page 1 of size 10 gives startIndex 0, and page 3 of size 10
			// gives 20.
			var startIndex = (pageNumber - 1) * pageSize;
			// The cache key holds only the customer id, not the page, so only the first page of the
			// default size is cached; any other page or size is always requested.
			var result = startIndex == 0 && pageSize == 10
				? await GetFromCacheOrRequestAsync(
					CachingConfiguration.GetAddressListKey(_sessionProvider.Session.CustomerId),
					() => _salesforceApi.CustomerClient.GetAllAddressesAsync(_sessionProvider.Session.CustomerId,
						startIndex, pageSize),
					CachingConfiguration.AddressListExpiration)
				: await _salesforceApi.CustomerClient.GetAllAddressesAsync(_sessionProvider.Session.CustomerId,
					startIndex, pageSize);

			// The client's Count maps to PageTotal and its Total to TotalResults, while startIndex
			// is echoed back as PageStartIndex.
			return new PaginationInfo<CustomerAddress>()
			{
				Items = result.Data,
				PageStartIndex = startIndex,
				PageTotal = result.Count,
				TotalResults = result.Total,
			};
		}

		public async Task<CustomerAddress> CreateAddressAsync(CustomerAddress toCreate)
		{
			// As with payment cards, the cached address list is invalidated before the call, so
			// GetAllAddressesAsync and GetPreferredAddressOrDefaultAsync see the change on their
			// next read.
			InvalidateCacheEntry(CachingConfiguration.GetAddressListKey(_sessionProvider.Session.CustomerId));

			return await _salesforceApi.CustomerClient.CreateAddressAsync(_sessionProvider.Session.CustomerId, toCreate);
		}

		public async Task UpdateAddressAsync(string addressId, CustomerAddress toUpdate)
		{
			InvalidateCacheEntry(CachingConfiguration.GetAddressListKey(_sessionProvider.Session.CustomerId));

			await _salesforceApi.CustomerClient.UpdateAddressAsync(_sessionProvider.Session.CustomerId, addressId, toUpdate);
		}

		public async Task DeleteAddressAsync(string addressId)
		{
			InvalidateCacheEntry(CachingConfiguration.GetAddressListKey(_sessionProvider.Session.CustomerId));

			await _salesforceApi.CustomerClient.DeleteCustomerAddressAsync(_sessionProvider.Session.CustomerId, addressId);
		}
		
		/// <summary>
		/// This asks for the first page with the default size. Returns null when no item in that
		/// list is marked preferred.
		/// </summary>
		public async Task<CustomerAddress> GetPreferredAddressOrDefaultAsync(
			CancellationToken token = default)
		{
			// Items is null when the client returns no data, and the null-conditional then yields
			// null instead of throwing.
			return (await GetAllAddressesAsync()).Items?.FirstOrDefault(a => a.Preferred);
		}

		public Task<CustomerPaymentInstrument> GetPaymentCardByIdAsync(string paymentInstrumentId,
			CancellationToken token = default)
		{
			return _salesforceApi.CustomerClient.GetPaymentInstrumentAsync(_sessionProvider.Session.CustomerId, paymentInstrumentId, token);
		}

		public Task<NotificationsResponse> GetNotificationPreferencesAsync(CancellationToken token = default)
		{
			// Notification settings come from the Ralmevik API rather than Salesforce and are not
			// cached.
			return _ralmevikApi.NotificationSettingsClient.GetNotificationSettings(token);
		}

		public Task UpdateNotificationPreferences(string notificationId, bool isEnable, CancellationToken token = default)
		{
			return _ralmevikApi.NotificationSettingsClient.UpdateNotificationSettings(notificationId, isEnable, token);
		}

		public async Task<Order> GetLastOrderAsync(
			string customerId,
			List<OrderStatusEnum> status = null,
			CancellationToken token = default)
		{
			// Only the first 10 orders from index 0 are requested, so "last" means the newest of
			// those 10 by CreationDate; a null status list is passed through as is.
			var response = await _salesforceApi.CustomerClient.GetOrdersAsync(
				customerId, 0, 10, false, null, null, status, token);

			// Null when the response, or its data, is null or empty.
			var orders = response?.Data?.Any() == true
				? response.Data?.OrderByDescending(x => x.CreationDate)
					.FirstOrDefault()
				: null;

			return orders;
		}

		public async Task<Order> GetLastStorePickupAsync(
			string customerId,
			List<OrderStatusEnum> status = null,
			CancellationToken token = default)
		{
			var response = await _salesforceApi.CustomerClient.GetOrdersAsync(
				customerId, 0, 10, false, null, null, status, token);

			// Picks the newest of the 10 orders that has a store-pickup or ship-to-store shipment;
			// returns null if none match, even when other orders exist.
			var orders = response?.Data?.Any() == true
				? response.Data?.OrderByDescending(x => x.CreationDate)
					.FirstOrDefault(x => x.Shipments.Any(a => a.DeliveryMethod == DeliveryMethod.PickUpAtStore || a.DeliveryMethod == DeliveryMethod.ShipToStore))
				: null;

			return orders;
		}
	}
}
