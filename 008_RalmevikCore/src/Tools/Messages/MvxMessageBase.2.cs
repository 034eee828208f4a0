/*
 * Generic MvvmCross messenger message whose payload is set once in the constructor and is
 * read-only afterward.
 */
namespace Ralmevik.Core.Tools.Messages
{
    public class MvxMessageBase<T> : MvvmCross.Plugin.Messenger.MvxMessage
    {
        public MvxMessageBase(object sender, T payload) : base(sender)
        {
            Payload = payload;
        }

        public T Payload { get; private set; }
    }
}
