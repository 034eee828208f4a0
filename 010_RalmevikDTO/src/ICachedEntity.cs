/*
 * Id of type T plus the time the entity was last cached.
 */
using System;
namespace Ralmevik.DTO
{
    public interface ICachedEntity<T>
    {
        T Id { get; set; }
        DateTime DateLastCached { get; set; }
    }
}
