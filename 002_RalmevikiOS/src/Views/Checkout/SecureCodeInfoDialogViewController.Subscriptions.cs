// What SecureCodeInfoDialogViewController calls.
using System;
using System.Collections.Generic;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Ralmevik.Core.ViewModels.Checkout;

namespace Ralmevik.iOS.Views.Checkout
{
    public partial class SecureCodeInfoDialogViewController
    {
        /// <summary>The screen's subscriptions, kept as long as the screen lives.</summary>
        private readonly List<MvxSubscriptionToken> _subscriptions = new List<MvxSubscriptionToken>();

        /// <summary>The screen's view model, typed.</summary>
        private new SecureCodeInfoDialogViewModel DataContext => ViewModel;

        /// <summary>What subscribes the screen to the app's messages: the screen itself.</summary>
        private SecureCodeInfoDialogViewController Subscriber => this;

        private void Subscribe<TMessage>(Action<TMessage> action) where TMessage : MvxMessage
            => _subscriptions.Add(Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe(action));
    }
}
