// What ShippingAddressDialogViewController calls.
using System;
using System.Collections.Generic;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Ralmevik.Core.ViewModels.Checkout;

namespace Ralmevik.iOS.Views.Checkout
{
    public partial class ShippingAddressDialogViewController
    {
        /// <summary>The screen's subscriptions, kept as long as the screen lives.</summary>
        private readonly List<MvxSubscriptionToken> _subscriptions = new List<MvxSubscriptionToken>();

        /// <summary>What subscribes the screen to the app's messages: the screen itself.</summary>
        private ShippingAddressDialogViewController Subscriber => this;

        private void Subscribe<TMessage>(Action<TMessage> action) where TMessage : MvxMessage
            => _subscriptions.Add(Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe(action));
    }
}

namespace Ralmevik.Core.Events.Messages.Checkout
{
    /// <summary>A checkbox cell changed the rows shown; the dialog's card grows (or shrinks) by the height given.</summary>
    public class CheckboxStateChangedMessage : MvxMessage
    {
        public CheckboxStateChangedMessage(object sender, nfloat cellHeightDiffernce) : base(sender)
        {
            CellHeightDiffernce = cellHeightDiffernce;
        }

        public nfloat CellHeightDiffernce { get; }
    }
}
