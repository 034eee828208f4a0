using MvvmCross.Plugin.Messenger;

namespace Ralmevik.Core.Tools.Messages {
    /// <summary>
    /// Default pool profile changed message.
    /// </summary>
    public class DefaulPoolProfileChangedMessage : MvxMessage {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ralmevik.Core.Tools.Messages.DefaulPoolProfileChangedMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        public DefaulPoolProfileChangedMessage(object sender) : base(sender) { }
    }
}
