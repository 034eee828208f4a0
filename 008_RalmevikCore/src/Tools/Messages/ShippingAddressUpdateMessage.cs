using MvvmCross.Plugin.Messenger;

namespace Ralmevik.Core.Tools.Messages {
    /// <summary>
    /// Sent once a subscription's shipping address has changed.
    /// </summary>
    public class ShippingAddressUpdateMessage : MvxMessage {
        public ShippingAddressUpdateMessage(object sender) : base(sender) { }
    }
}
