namespace Ralmevik.SAL.Salesforce
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Ralmevik.DTO.Salesforce;
    using Ralmevik.SAL.Models;

    /// <summary>
    /// Login, session refresh, registration and account management for customers.
    /// </summary>
    public interface ICustomerClient
    {
        /// <summary>
        /// Customer login
        /// </summary>
        /// <param name="email"></param>
        /// <param name="passwod"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Session"/>.</returns>
        Task<Session> LoginAsync(string email, string passwod, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Customer Login refresh
        /// </summary>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Session"/>.</returns>
        Task<Session> RefreshTokenAsync(CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Guest Login
        /// </summary>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Session"/>.</returns>
        Task<Session> LoginGuestAsync(CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Register Customer.
        /// </summary>
        /// <remarks>
        /// Registers a new customer.
        /// </remarks>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Customer"/>.</returns>
        Task<Customer> RegisterAsync(CustomerRegistration body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Logout Current Customer.
        /// </summary>
        /// <remarks>
        /// Invalidates the customer's session and logs the customer out of the application.
        /// </remarks>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type void.</returns>
        Task LogoutAsync(CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Delete Customer Address
        /// </summary>
        /// <remarks>
        /// Deletes customer address from customer account.
        /// </remarks>
        /// <param name="customerId">The customer identifier.</param>
        /// <param name="addressId">The address identifier.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type void.</returns>
        Task DeleteCustomerAddressAsync(string customerId, string addressId, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Remove Customer Payment Instrument
        /// </summary>
        /// <remarks>
        /// Removes the given payment instrument from the customer's profile.
        /// </remarks>
        /// <param name="customerId">The customer identifier.</param>
        /// <param name="paymentInstrumentId">The payment instrument identifier.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type void.</returns>
        Task DeletePaymentInstrumentAsync(string customerId, string paymentInstrumentId, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get Customer
        /// </summary>
        /// <remarks>
        /// Gets customer information.
        /// </remarks>
        /// <param name="customerId">The customer identifier.</param>
        /// <param name="expand">An array of properties to expand or * to expand everything. Valid options are: credentials</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Customer"/>.</returns>
        Task<Customer> GetCustomerAsync(string customerId, List<string> expand = default(List<string>), CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get All Customer Addresses
        /// </summary>
        /// <remarks>
        /// Gets page of addresses for customer.
        /// </remarks>
        /// <param name="customerId">The customer identifier.</param>
        /// <param name="start">The start position.</param>
        /// <param name="count">The count of addresses to return.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="CustomerAddressResult"/>.</returns>
        Task<CustomerAddressResult> GetAllAddressesAsync(string customerId, int start, int count = 10, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get Customer Address
        /// </summary>
        /// <remarks>
        /// Retrieves a customer address by ID.
        /// </remarks>
        /// <param name="customerId">The customer identifier.</param>
        /// <param name="addressId">The address identifier.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="CustomerAddress"/>.</returns>
        Task<CustomerAddress> GetAddressAsync(string customerId, string addressId, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get Customer Baskets
        /// </summary>
        /// <remarks>
        /// Gets page of baskets for the given customer.
        /// </remarks>
        /// <param name="customerId">The customer identifier.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="BasketsResult"/>.</returns>
        Task<BasketsResult> GetBasketsAsync(string customerId, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get All Customer Orders
        /// </summary>
        /// <remarks>
        /// Gets a page of orders for the given customer.
        /// </remarks>
        /// <param name="customerId">The customer identifier.</param>
        /// <param name="start">The start position.</param>
        /// <param name="count">The count of addresses to return.</param>
        /// <param name="crossSites">If true include orders from all sites.</param>
        /// <param name="from">Filter for orders created after this date.</param>
        /// <param name="until">Filter for orders created before this date.</param>
        /// <param name="status">Status to filter by. One or more query parameter.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="CustomerOrderResult"/>.</returns>
        Task<CustomerOrderResult> GetOrdersAsync(string customerId, int start, int count = 10, bool crossSites = false,
            DateTime? from = null, DateTime? until = null, List<OrderStatusEnum> status = default(List<OrderStatusEnum>),
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get All Customer Payment Instruments
        /// </summary>
        /// <remarks>
        /// Gets customer payment instruments.
        /// </remarks>
        /// <param name="customerId">The customer identifier.</param>
        /// <param name="paymentMethodId">Restrict the payment instruments to given payment method. Use for example CREDIT_CARD.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="CustomerPaymentInstrumentResult"/>.</returns>
        Task<CustomerPaymentInstrumentResult> GetAllPaymentInstrumentsAsync(string customerId, string paymentMethodId = null, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get Customer Payment Instrument
        /// </summary>
        /// <remarks>
        /// Retrieves a payment instrument by ID.
        /// </remarks>
        /// <param name="customerId">The customer identifier.</param>
        /// <param name="paymentInstrumentId">The payment instrument identifier.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="CustomerPaymentInstrument"/>.</returns>
        Task<CustomerPaymentInstrument> GetPaymentInstrumentAsync(string customerId, string paymentInstrumentId, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Update Customer
        /// </summary>
        /// <remarks>
        /// Updates customer information.
        /// </remarks>
        /// <param name="customerId">The customer identifier.</param>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Customer"/>.</returns>
        Task<Customer> UpdateCustomerAsync(string customerId, Customer body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Update Customer Address
        /// </summary>
        /// <remarks>
        /// Updates existing customer address.
        /// </remarks>
        /// <param name="customerId">The customer identifier.</param>
        /// <param name="addressId">The address identifier.</param>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="CustomerAddress"/>.</returns>
        Task<CustomerAddress> UpdateAddressAsync(string customerId, string addressId, CustomerAddress body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Create Customer Address
        /// </summary>
        /// <remarks>
        /// Creates new customer address.
        /// </remarks>
        /// <param name="customerId">The customer identifier.</param>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="CustomerAddress"/>.</returns>
        Task<CustomerAddress> CreateAddressAsync(string customerId, CustomerAddress body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Add a Customer Payment Instrument
        /// </summary>
        /// <remarks>
        /// Adds a payment instrument to a customer's profile.
        /// </remarks>
        /// <param name="customerId">The customer identifier.</param>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="CustomerPaymentInstrument"/>.</returns>
        Task<CustomerPaymentInstrument> CreatePaymentInstrumentAsync(string customerId, CustomerPaymentInstrumentRequest body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Create Password Reset Token.
        /// </summary>
        /// <remarks>
        /// DEPRECATED. An alternative (not deprecated) API does not exist. This API initiates the password reset for a login. This creates a new password reset token and send out an email to the customer with a password reset link that contains the token.
        /// </remarks>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="ResetPasswordTokenResult"/>.</returns>
        Task<ResetPasswordTokenResult> ForgotPasswordAsync(ResetPasswordTokenRequest body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Create Password Reset Tokens.
        /// </summary>
        /// <remarks>
        /// Create one password reset token per login name.
        /// </remarks>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type void.</returns>
        Task PostCustomersPasswordResetAsync(PasswordReset body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Reset Customer Password.
        /// </summary>
        /// <remarks>
        /// Resets the password for the customer (DEPRECATED - use POST /customers/auth with token). The token is generated and retrieved using the resetToken option in the auth POST method (See links). The resetTokens are returned from the email link generated by storefront to customer rather than through the APIs.
        /// </remarks>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type void.</returns>
        Task ResetPasswordAsync(ResetPasswordRequest body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Trigger Customer Password Reset.
        /// </summary>
        /// <remarks>
        /// Sends a password reset link to the specified customer login email address. Used by a shopper when logged out, this will only perform an action if the provided email address matches a registered user.
        /// </remarks>
        /// <param name="customerId">The customer identifier.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type void.</returns>
        Task ResetPasswordAsync(string customerId, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Update Current Customer Password.
        /// </summary>
        /// <remarks>
        /// Updates the current in logged-in customer's password.
        /// </remarks>
        /// <param name="customerId">The customer identifier.</param>
        /// <param name="body"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type void.</returns>
        Task UpdatePasswordAsync(string customerId, PasswordChangeRequest body, CancellationToken token = default(CancellationToken));
    }
}
