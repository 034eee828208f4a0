/*
 * Generic holder implementing IModelState with one settable State value.
 */
using Ralmevik.Core.Interfaces;

namespace Ralmevik.Core.Models.ModelState
{
    public class ModelState<T> : IModelState<T>
    {
        public T State { get; set; }
    }
}
