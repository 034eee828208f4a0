/*
 * Exposes three fixed localized texts for the perks detail disclaimer row, with no state or
 * constructor logic.
 */
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PerkDetailDisclaimerCellViewModel : BaseCellViewModel
    {
        public string Disclaimer => Strings.Disclaimer;

        public string PoolPerksDisclaimer => Strings.PerksRewardsAppliedDisclaimer;

        public string Questions => Strings.PerksRewardsQuestionsMessage;
    }
}
