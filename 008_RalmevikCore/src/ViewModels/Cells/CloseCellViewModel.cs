using MvvmCross.Commands;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// A page title with a close button.
    /// </summary>
    public class CloseCellViewModel : MarginCellViewModel
    {
        public string PageTitle { get; set; }
        public IMvxAsyncCommand OnClosedCommand { get; set; }
    }
}
