using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using MvvmCross;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Salesforce;

namespace Ralmevik.Core.ViewModels.Account
{
    /// <summary>
    /// The shop calls the subscription cancel screen makes: the subscription, the customer, the
    /// cancellation and the follow-up it leaves for customer care.
    /// </summary>
    public class SubscriptionApiManager
    {
        private readonly ISubscriptionService _subscriptionService;
        private readonly ICustomerClient _customerClient;
        private readonly ILogger _logger;

        public SubscriptionApiManager(ISubscriptionService subscriptionService, ICustomerClient customerClient, ILogger logger)
        {
            _subscriptionService = subscriptionService;
            _customerClient = customerClient;
            _logger = logger;
        }

        public Task<SorSubscription> GetSubscriptionDetails(SorSubscription subscription) => _subscriptionService.GetSubscriptionDetails(subscription);

        public Task<Customer> FindCustomerById(string customerId) => _customerClient.GetCustomerAsync(customerId);

        public Task<bool> CancelSubscription(SorSubscription subscription, string reason) => _subscriptionService.CancelSubscription(subscription, reason);

        /// <summary>
        /// Leaves customer care the cancelled subscription's follow-up (what happens to product
        /// already on its way), with the customer's reason.
        /// </summary>
        public Task CreateTransferDestructionTaskForCancelSubscription(SorSubscription subscription, string reason, Customer customer)
        {
            _logger.Warn("SubscriptionCancel", $"Follow up cancelled subscription {subscription.SubscriptionId} of customer {customer?.CustomerNo}: {reason}");
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// The signed-in customer's ids the subscription screens look up.
    /// </summary>
    public static class AppSettings
    {
        public static string UserId => Mvx.IoCProvider.Resolve<ISessionProvider>().Session?.CustomerId;

        /// <summary>
        /// The perks consultant the customer signed up through, kept on the device; none unless set.
        /// </summary>
        public static string AbhConsultantId => Xamarin.Essentials.Preferences.Get(nameof(AbhConsultantId), null);
    }

    public static class Utils
    {
        /// <summary>
        /// Logs the error; the logger hands it on to the crash reporter.
        /// </summary>
        public static Task LogErrorAndReportToBugsnag(Exception exception)
        {
            Mvx.IoCProvider.Resolve<ILogger>().Error(exception);
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// Tells the marketing service a customer cancelled a subscription, so it can ask why.
    /// </summary>
    public static class MoengageSFMCPushHelper
    {
        public static void PushCancelSubscriptionKindlyhelpEventToMoengage(SorSubscription subscription)
        {
            Mvx.IoCProvider.Resolve<IAnalyticsService>().TrackEvent("cancel_subscription_kindly_help", new Dictionary<string, string>
            {
                ["subscription_id"] = subscription.SubscriptionId,
                ["product_id"] = subscription.Products?.Count > 0 ? subscription.Products[0].ProductId : null
            });
        }
    }

    /// <summary>
    /// Texts of the subscription cancel screen.
    /// </summary>
    public static class AppText
    {
        public const string thinkingOf = "Thinking of cancelling?";
        public const string wedLoveYouToStay = "We'd love you to stay. Tell us why you are leaving and we will see what we can do.";
        public const string cancelledSubscriptionPerks = "Cancelled subscription";

        // The store transaction detail screen's texts.
        public static string Ok => Tools.Strings.OK;
        public static string Cancel => Tools.Strings.Cancel;
        public static string addedtocart => Tools.Strings.Added_to_Cart;
        public static string ViewBasketTitle => Tools.Strings.View_Cart;
        public const string newOrderGotCreated = "The items of this purchase are in your cart.";
    }

    /// <summary>
    /// Colours of the subscription screens.
    /// </summary>
    public static class AppColors
    {
        public static Color DashboardBackgroundViewColor => Color.FromArgb(244, 246, 248);
        public static Color subtitleColor => Color.FromArgb(102, 102, 102);
    }

    /// <summary>
    /// Fonts of the subscription screens.
    /// </summary>
    public static class AppFonts
    {
        public static AppFont SofiaProBold(float size) => new AppFont("SofiaPro-Bold", size);
    }

    /// <summary>
    /// The reason row of the subscription cancel screen: the subscription and where it delivers,
    /// and the entry the customer writes the reason in.
    /// </summary>
    public class SubscriptionCancelViewCell : BaseCellViewModel
    {
        public SubscriptionCancelViewCell(EntryCellViewModel reasonEntry)
        {
            ReasonEntry = reasonEntry;
        }

        public EntryCellViewModel ReasonEntry { get; }

        public string SubscriptionId { get; set; }

        public string DelieveryAddres { get; set; }
    }
}

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>A font by name and size.</summary>
    public record AppFont(string Name, float Size);

    /// <summary>How a label breaks a text too long for one line.</summary>
    public enum LineBreakMode
    {
        WordWrap,
        TailTruncation
    }
}
