/*
 * A text header fixed at size 18, left aligned and in the regular style, with the header text as
 * its only input.
 */
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class HomeWelcomeHeaderCellViewModel : TextHeaderCellViewModel
    {
        public HomeWelcomeHeaderCellViewModel(string headerText) : base(headerText, 18,
            textAlignment: Tools.Enums.TextAlignment.Left, textStyleEnum: TextStyleEnum.Regular)
        {
        }
    }
}
