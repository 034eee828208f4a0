/*
 * Messenger message carrying one integer as its payload.
 */
namespace Ralmevik.Core.Tools.Messages {

    public class UpdateCartCountMessage : MvxMessageBase<int> {

        public UpdateCartCountMessage(object sender, int payload) : base(sender, payload) { }

    }
}
