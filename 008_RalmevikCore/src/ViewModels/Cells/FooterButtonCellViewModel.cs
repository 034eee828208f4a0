using MvvmCross.Commands;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// A button at the foot of the screen.
    /// </summary>
    public class FooterButtonCellViewModel : MarginCellViewModel
    {
        public IMvxAsyncCommand ButtonCommand { get; set; }
    }
}
