/*
 * Supplies the title and description for the cell shown when no perks history is available. Both
 * are read from shared string literals on each access.
 */
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PerksMissingHistoryMessageCellViewModel : BaseCellViewModel
    {
        public string MissingHistoryTitle => StringLiterals.PerkScreen.MISSING_HISTORY_TITLE;
           
        public string MissingHistoryTitleMsg => StringLiterals.PerkScreen.MISSING_HISTORY_DESCRIPTION;

        public PerksMissingHistoryMessageCellViewModel() { }
    }
}
