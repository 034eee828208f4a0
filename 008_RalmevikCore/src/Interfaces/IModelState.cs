namespace Ralmevik.Core.Interfaces
{
    /// <summary>
    /// Model state interface.
    /// </summary>
    public interface IModelState<T>
    {
        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>
        T State { get; set;}
    }
}
