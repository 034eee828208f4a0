/*
 * An empty cell type placed in checkout lists, where it serves as a horizontal separator row.
 */
using System.Runtime.CompilerServices;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class CheckoutHorizontalSeparatorViewModel : BaseCellViewModel
    {
        #region Lifecycle

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CheckoutHorizontalSeparatorViewModel()
        {
        }

        #endregion
    }
}
