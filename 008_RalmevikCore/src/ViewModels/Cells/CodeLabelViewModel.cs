using MvvmCross.Commands;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// A code shown in a label, sized as a share of the width and, when fixed, a set height.
    /// </summary>
    public class CodeLabelViewModel : MarginCellViewModel
    {
        public string LabelCode { get; set; }
        public bool CentreLabel { get; set; }
        public float PercentageWidth { get; set; }
        public bool FixedHeight { get; set; }
        public int HeightRequest { get; set; }
    }
}
