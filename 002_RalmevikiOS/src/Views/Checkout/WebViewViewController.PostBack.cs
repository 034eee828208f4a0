// What WebViewViewController calls.
using System;
using System.Collections.Generic;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.Events.OperationResults;
using Ralmevik.iOS.Events.Requests;

namespace Ralmevik.iOS.Views.Checkout
{
    public partial class WebViewViewController
    {
        /// <summary>The screen's subscriptions, kept as long as the screen lives.</summary>
        private readonly List<MvxSubscriptionToken> _subscriptions = new List<MvxSubscriptionToken>();

        /// <summary>The screen's view model, typed.</summary>
        private new WebViewViewModel DataContext => ViewModel;

        /// <summary>What subscribes the screen to the app's messages: the screen itself.</summary>
        private WebViewViewController Subscriber => this;

        /// <summary>What carries out the screen's requests: the screen itself.</summary>
        private WebViewViewController Mediator => this;

        private void Subscribe<TMessage>(Action<TMessage> action) where TMessage : MvxMessage
            => _subscriptions.Add(Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe(action));

        /// <summary>Shows or hides the navigation toolbar and reports how it went.</summary>
        private void Send(HideToolbarRequest request)
        {
            NavigationController?.SetToolbarHidden(request.HideToolbar, true);
            request.ResultHandler?.Invoke(new RequestResult { Succeeded = NavigationController != null });
        }

        /// <summary>A request's outcome; a toolbar that could not be reached needs nothing more.</summary>
        private void OperationResult(RequestResult result)
        {
        }

        /// <summary>The start of the address PayPal's sign-in form posts back to.</summary>
        private static class Constants
        {
            public const string PAYPAL_AJAX_CALL = "https://www.paypal.com/signin";
        }
    }
}

namespace Ralmevik.Core.Events.Messages.Checkout
{
    /// <summary>A page for the payment web view to load in place of the current one.</summary>
    public class PostBackUrlsMessage : MvxMessage
    {
        public PostBackUrlsMessage(object sender, string url) : base(sender)
        {
            Url = url;
        }

        public string Url { get; }
    }
}
