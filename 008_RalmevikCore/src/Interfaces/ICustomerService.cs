namespace Ralmevik.Core.Interfaces
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Ralmevik.Core.Tools.Helpers;
    using Ralmevik.DTO.Responses;
    using Ralmevik.DTO.Salesforce;

    /// <summary>
    /// Customer service.
    /// </summary>
    public interface ICustomerService
    {
        /// <summary>
        /// Updates the customer async.
        /// </summary>
        /// <returns>The customer async.</returns>
        /// <param name="customer">Customer.</param>
        Task<Customer> UpdateCustomerAsync(
            Customer customer,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Resets the customer password async.
        /// </summary>
        /// <returns>The customer password async.</returns>
        /// <param name="oldPassword">Old password.</param>
        /// <param name="newPassword">New password.</param>
        Task ResetCustomerPasswordAsync(
            string oldPassword,
            string newPassword,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets all addresses async.
        /// </summary>
        /// <returns>The all addresses async.</returns>
        /// <param name="pageNumer">Page numer.</param>
        /// <param name="pageSize">Page size.</param>
        /// <param name="invalidateCache">If set to <c>true</c> invalidate cache.</param>
        Task<IPaginationInfo<CustomerAddress>> GetAllAddressesAsync(
            int pageNumer = 1,
            int pageSize = 10,
            bool invalidateCache = false);

        /// <summary>
        /// Creates the address async.
        /// </summary>
        /// <returns>The address async.</returns>
        /// <param name="toCreate">To create.</param>
        Task<CustomerAddress> CreateAddressAsync(CustomerAddress toCreate);

        /// <summary>
        /// Updates the address async.
        /// </summary>
        /// <returns>The address async.</returns>
        /// <param name="addressId">Address identifier.</param>
        /// <param name="toUpdate">To update.</param>
        Task UpdateAddressAsync(string addressId, CustomerAddress toUpdate);

        /// <summary>
        /// Deletes the address async.
        /// </summary>
        /// <returns>The address async.</returns>
        /// <param name="addressId">Address identifier.</param>
        Task DeleteAddressAsync(string addressId);

        /// <summary>
        /// Gets the payment cards async.
        /// </summary>
        /// <returns>The payment cards async.</returns>
        /// <param name="invalidateCache">If set to <c>true</c> invalidate cache.</param>
        Task<CustomerPaymentInstrumentResult> GetPaymentCardsAsync(
            CancellationToken token = default(CancellationToken),
            bool invalidateCache = false);

        /// <summary>
        /// Gets the payment card by identifier async.
        /// </summary>
        /// <returns>The payment card by identifier async.</returns>
        /// <param name="paymentInstrumentId">Payment instrument identifier.</param>
        Task<CustomerPaymentInstrument> GetPaymentCardByIdAsync(
            string paymentInstrumentId,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Creates the payment card async.
        /// </summary>
        /// <returns>The payment card async.</returns>
        /// <param name="customerPaymentInstrument">Customer payment instrument.</param>
        Task<CustomerPaymentInstrument> CreatePaymentCardAsync(
            CustomerPaymentInstrumentRequest customerPaymentInstrument,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Deletes the payment card async.
        /// </summary>
        /// <returns>The payment card async.</returns>
        /// <param name="paymentInstrumentId">Payment instrument identifier.</param>
        Task DeletePaymentCardAsync(
            string paymentInstrumentId,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the preferred address or default.
        /// </summary>
        /// <returns>The preferred address or default.</returns>
        Task<CustomerAddress> GetPreferredAddressOrDefaultAsync(
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the notification preferences async.
        /// </summary>
        /// <returns>The notification preferences async.</returns>
        Task<NotificationsResponse> GetNotificationPreferencesAsync(
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Updates the notification preferences.
        /// </summary>
        /// <returns>The notification preferences.</returns>
        /// <param name="notificationId">Notification identifier.</param>
        /// <param name="isEnable">If set to <c>true</c> is enable.</param>
        Task UpdateNotificationPreferences(
            string notificationId,
            bool isEnable,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the last order async.
        /// </summary>
        /// <returns>The last order async.</returns>
        /// <param name="customerId">Customer identifier.</param>
        /// <param name="status">Status.</param>
        Task<Order> GetLastOrderAsync(
            string customerId,
            List<OrderStatusEnum> status = null,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the last order async.
        /// </summary>
        /// <returns>The last order async.</returns>
        /// <param name="customerId">Customer identifier.</param>
        /// <param name="status">Status.</param>
        Task<Order> GetLastStorePickupAsync(
            string customerId,
            List<OrderStatusEnum> status = null,
            CancellationToken token = default(CancellationToken));
    }
}
