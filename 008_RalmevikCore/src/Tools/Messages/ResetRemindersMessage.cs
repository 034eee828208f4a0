using Ralmevik.DTO.Salesforce;
using MvvmCross.Plugin.Messenger;

namespace Ralmevik.Core.Tools.Messages {
    /// <summary>
    /// Reset reminders message.
    /// </summary>
    public class ResetRemindersMessage : MvxMessageBase<Customer> {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ralmevik.Core.Tools.Messages.ResetRemindersMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="payload">Payload.</param>
        public ResetRemindersMessage(object sender, Customer payload) : base(sender, payload) { }
    }
}
