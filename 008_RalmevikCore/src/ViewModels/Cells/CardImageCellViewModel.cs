using MvvmCross.Commands;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// The image of the rewards card.
    /// </summary>
    public class CardImageCellViewModel : MarginCellViewModel
    {
    }
}
