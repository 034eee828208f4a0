/*
 * Supplies the fixed header message shown above the perks history list, taken from a shared string
 * constant.
 */
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PerksHistoryHeaderMessageCellViewModel : BaseCellViewModel
    {
        public string Title => StringLiterals.PerkScreen.PERKS_HISTORY_HEADER_MESSAGE;

        public PerksHistoryHeaderMessageCellViewModel() { }
    }
}
