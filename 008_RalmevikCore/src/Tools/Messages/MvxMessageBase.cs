/*
 * Adds a typed payload to an MvvmCross message; the private setter fixes it at construction.
 */
using MvvmCross.Plugin.Messenger;

namespace Ralmevik.Core.Tools.Messages {
    public class MvxMessageBase<T> : MvxMessage {

        public T Payload { get; private set; }

        public MvxMessageBase(object sender, T payload) : base(sender)
        {
            Payload = payload;
        }




    }
}
