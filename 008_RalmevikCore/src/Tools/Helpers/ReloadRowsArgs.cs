namespace Ralmevik.Core.Tools.Helpers
{
    /// <summary>
    /// Class to contain required information to reload a row in a table.
    /// </summary>
    public class ReloadRowsArgs
    {
        /// <summary>
        /// Gets the indexes of the rows to be updated.
        /// </summary>
        /// <value>The indexes.</value>
        public int[] Indexes { get; set; }

        /// <summary>
        /// Indexes of the rows to reload, in the table's own order.
        /// </summary>
        public ReloadRowsArgs(int[] indexes)
        {
            Indexes = indexes;
        }
    }
}
