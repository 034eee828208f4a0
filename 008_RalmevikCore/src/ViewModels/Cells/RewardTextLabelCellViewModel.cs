using MvvmCross.Commands;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// The reward title text.
    /// </summary>
    public class RewardTextLabelCellViewModel : MarginCellViewModel
    {
        public string TextStyle { get; set; }
    }
}
