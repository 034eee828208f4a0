using MvvmCross.Plugin.Messenger;

namespace Ralmevik.Core.Tools.Messages {
    /// <summary>
    /// Application state changed message.
    /// </summary>
    public class ApplicationStateChangedMessage : MvxMessageBase<AppState> {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationStateChangedMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="state">State.</param>
        public ApplicationStateChangedMessage(object sender, AppState state) : base(sender, state) { }
    }
}
