using MvvmCross.Commands;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// A centred text in a named colour.
    /// </summary>
    public class CenterTextLabelCellViewModel : MarginCellViewModel
    {
        public string TextStyle { get; set; }
        public string TextColor { get; set; }
    }
}
