// What WaterTestChemicalHistoryViewController calls.
using System;
using System.Collections.Generic;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace Ralmevik.iOS.Views.Cells
{
    public partial class WaterTestChemicalHistoryViewController
    {
        /// <summary>The screen's subscriptions, kept as long as the screen lives.</summary>
        private readonly List<MvxSubscriptionToken> _subscriptions = new List<MvxSubscriptionToken>();

        /// <summary>What subscribes the screen to the app's messages: the screen itself.</summary>
        private WaterTestChemicalHistoryViewController Subscriber => this;

        private void Subscribe<TMessage>(Action<TMessage> action) where TMessage : MvxMessage
            => _subscriptions.Add(Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe(action));
    }
}

namespace Ralmevik.Events.Messages.Misc
{
    /// <summary>The colour of the chosen test type, for the screens that take it as their background.</summary>
    public class TestTypeBackgroundMessage : MvxMessage
    {
        public TestTypeBackgroundMessage(object sender, UIKit.UIColor color) : base(sender)
        {
            Color = color;
        }

        public UIKit.UIColor Color { get; }
    }
}
