using Ralmevik.SAL.Models;
using MvvmCross.Plugin.Messenger;

namespace Ralmevik.Core.Tools.Messages {
    /// <summary>
    /// Login message.
    /// </summary>
    public class LoginMessage : MvxMessageBase<Session> {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ralmevik.Core.Tools.Messages.LoginMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="payload">Payload.</param>
        public LoginMessage(object sender, Session payload) : base(sender, payload) { }
    }
}
