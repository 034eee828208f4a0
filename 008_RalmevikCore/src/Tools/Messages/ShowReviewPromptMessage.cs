using MvvmCross.Plugin.Messenger;

namespace Ralmevik.Core.Tools.Messages {
    /// <summary>
    /// Show review prompt message.
    /// </summary>
    public class ShowReviewPromptMessage : MvxMessage {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ralmevik.Core.Tools.Messages.ShowReviewPromptMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        public ShowReviewPromptMessage(object sender) : base(sender) { }
    }
}
