namespace Ralmevik.Core.Interfaces
{
    using Acr.UserDialogs;
    using MvvmCross.Navigation;
    using Ralmevik.Core.Services;

    /// <summary>
    /// Checkout view model.
    /// </summary>
    public interface ICheckoutViewModel
    {
        /// <summary>
        /// Gets the navigation service.
        /// </summary>
        /// <value>The navigation service.</value>
        IMvxNavigationService NavigationService { get; }

        /// <summary>
        /// Gets the authentication service.
        /// </summary>
        /// <value>The authentication service.</value>
        IAuthenticationService AuthenticationService { get; }

        /// <summary>
        /// Gets the basket service.
        /// </summary>
        /// <value>The basket service.</value>
        IBasketService BasketService { get; }

        /// <summary>
        /// Gets the user dialogs.
        /// </summary>
        /// <value>The user dialogs.</value>
        IUserDialogs UserDialogs { get; }

        /// <summary>
        /// Gets the customer service.
        /// </summary>
        /// <value>The customer service.</value>
        ICustomerService CustomerService { get; }

        /// <summary>
        /// Gets the logger.
        /// </summary>
        /// <value>The logger.</value>
        ILogger Logger { get; }
    }
}
