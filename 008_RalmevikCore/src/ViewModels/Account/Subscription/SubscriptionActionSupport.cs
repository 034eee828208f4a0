using System;
using System.Collections.Generic;
using Acr.UserDialogs;
using Ralmevik.Core.Tools;
using Ralmevik.SAL;

namespace Ralmevik.Core.ViewModels.Account
{
    /// <summary>
    /// What a subscription action screen (pause, skip, reactivate) closes with: the customer's
    /// subscriptions as the shop sent them back after the change.
    /// </summary>
    public class SubscriptionDetailResult
    {
        public SubscriptionDetailResult(DTO.Salesforce.Subscription subscription)
        {
            Subscription = subscription;
        }

        public DTO.Salesforce.Subscription Subscription { get; }

        public static implicit operator DTO.Salesforce.Subscription(SubscriptionDetailResult result) => result?.Subscription;
    }

    /// <summary>
    /// Texts of the subscription action screens.
    /// </summary>
    public static class RalmevikConstantStrings
    {
        public static string Retry => Strings.Try_Again;
        public static string Cancel => Strings.Cancel;

        public const string PauseSubscription = "Pause Subscription";
        public const string SkipSubscription = "Skip Subscription";
        public const string ReactivateSubscription = "Reactivate Subscription";
        public const string CancelSubscription = "Cancel Subscription";
        public const string CancelReason = "Reason for cancelling";
        public const string CancelReasonHint = "Tell us why";

        public const string SubscriptionsPauseCallApi = "Subscriptions Pause Call Api";
        public const string SubscriptionsSkipCallApi = "Subscriptions Skip Call Api";
        public const string SubscriptionsReactivateCallApi = "Subscriptions Reactivate Call Api";
    }

    /// <summary>
    /// Turns a failed subscription call into the confirm dialog the user answers.
    /// </summary>
    public static class RalmevikComparisonService
    {
        /// <summary>
        /// The dialog for a failed call; <paramref name="retryCount"/> calls already retried.
        /// </summary>
        public static ConfirmConfig GetErrorMessage(Exception e, int retryCount)
        {
            return new ConfirmConfig
            {
                Title = e is SALException ? Strings.Oops_Server : Strings.Oops_Client,
                Message = e.GetErrorMessage(),
            };
        }

        /// <summary>
        /// The message to show for an exception: the server's error text when it sent one.
        /// </summary>
        public static string GetErrorMessage(this Exception e)
        {
            if (e is InternalServerExcpetion sfe)
            {
                return sfe.Errors?.GetErrorMessage() ?? Strings.Something_Went_Wrong;
            }

            return Strings.Something_Went_Wrong;
        }
    }

    /// <summary>
    /// Names of the analytics events the subscription screens send.
    /// </summary>
    public static class AnalyticEvents
    {
        public const string ApiRetry = "api_retry";
        public const string Failure = "failure";
        public const string ApiFailure = "api_failure";
    }

    /// <summary>
    /// What the user did on a subscription screen, as analytics records it.
    /// </summary>
    public static class PageAction
    {
        public const string FailureApi = "failure_api";
        public const string Toggle = "toggle";
    }

    /// <summary>
    /// Parameters of one analytics event, by name.
    /// </summary>
    public class TrackingProperties : Dictionary<string, string>
    {
        public void AddRange(IEnumerable<KeyValuePair<string, string>> properties)
        {
            foreach (var property in properties)
            {
                this[property.Key] = property.Value;
            }
        }
    }

    /// <summary>
    /// One user action on a subscription screen: where it came from, where it led, and the error
    /// message when a call failed.
    /// </summary>
    public class ActionProperties
    {
        public string NavigateTo { get; set; }
        public string NavigateFrom { get; set; }
        public string ErrorMessage { get; set; }
        public string FunctionType { get; set; }

        public TrackingProperties GetActionProperties()
        {
            var properties = new TrackingProperties
            {
                ["navigate_to"] = NavigateTo,
                ["navigate_from"] = NavigateFrom,
                ["function_type"] = FunctionType,
            };
            if (!string.IsNullOrEmpty(ErrorMessage))
            {
                properties["error_message"] = ErrorMessage;
            }
            return properties;
        }
    }
}

namespace Ralmevik.Core.ViewModels.Account
{
    /// <summary>
    /// How often a subscription delivers.
    /// </summary>
    public enum DeliveryFrequency
    {
        Weekly,
        BiWeekly,
        Monthly,
    }
}
