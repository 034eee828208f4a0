using MvvmCross.Commands;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// A button with its text, style and command.
    /// </summary>
    public class ButtonViewModel : MarginCellViewModel
    {
        public string Text { get; set; }
        public ButtonStyle Style { get; set; }
        /// <summary>True to place the button above the cells before it.</summary>
        public bool SetAtTop { get; set; }
        public IMvxAsyncCommand ButtonCommand { get; set; }
    }
}
