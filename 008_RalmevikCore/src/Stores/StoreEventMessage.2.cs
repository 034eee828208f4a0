/*
 * Abstract messenger message that carries a store event type and the affected entities; subclasses
 * fix the entity type.
 */
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.Stores
{
    public abstract class StoreEventMessage<TEntity> : MvvmCross.Plugin.Messenger.MvxMessage
    {
        protected StoreEventMessage(object sender) : base(sender)
        {
        }

        public StoreEventType Event { get; set; }
        public IEnumerable<TEntity> Data { get; set; }
    }
}
