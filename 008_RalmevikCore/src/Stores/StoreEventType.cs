/*
 * Kinds of change a store event can carry: insert, upsert or delete.
 */
namespace Ralmevik.Core.Stores
{
    public enum StoreEventType
    {
        Insert,
        Upsert,
        Delete
    }
}
