using MvvmCross.Plugin.Messenger;
using Xamarin.Essentials;

namespace Ralmevik.Core.Tools.Messages {
    /// <summary>
    /// Connectivity changed message.
    /// </summary>
    public class ConnectivityChangedMessage : MvxMessageBase<NetworkAccess> {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ralmevik.Core.Tools.Messages.ConnectivityChangedMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="access">Access.</param>
        public ConnectivityChangedMessage(object sender, NetworkAccess access) : base(sender, access) { }
    }
}
