using MvvmCross.Plugin.Messenger;

namespace Ralmevik.Core.Tools.Messages {
    /// <summary>
    /// Logout message.
    /// </summary>
    public class LogoutMessage : MvxMessage {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ralmevik.Core.Tools.Messages.LogoutMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        public LogoutMessage(object sender) : base(sender) { }
    }
}
