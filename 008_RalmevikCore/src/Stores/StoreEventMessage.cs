/*
 * Abstract MvvmCross messenger message that carries a store event type and the entities it
 * affects; subclasses fix the entity type.
 */
using System.Collections.Generic;
using MvvmCross.Plugin.Messenger;

namespace Ralmevik.Core.Stores
{
    public abstract class StoreEventMessage<TEntity> : MvxMessage
    {
        public StoreEventType Event { get; set; }
        public IEnumerable<TEntity> Data { get; set; }

        protected StoreEventMessage(object sender)
            : base(sender)
        {
        }
    }
}
