namespace Ralmevik.Core.Interfaces
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// CC handle selection.
    /// </summary>
    public interface IHandleSelection
    {
        /// <summary>
        /// Handles the async.
        /// </summary>
        /// <returns><c>true</c>, if selection was handled, <c>false</c> otherwise.</returns>
        bool HandleSelection {get;}

        /// <summary>
        /// Gets the on cell selected.
        /// </summary>
        /// <value>The on cell selected.</value>
        Func<Task> OnCellSelected { get; }
    }
}
