using MvvmCross.Commands;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// A code with the label that asks to verify it.
    /// </summary>
    public class CodeVerificationLabelViewModel : MarginCellViewModel
    {
        public string LabelCode { get; set; }
        public string VerificationCodeLabel { get; set; }
        public float PercentageWidth { get; set; }
    }
}
