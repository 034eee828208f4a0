using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Views.Cells;

namespace Ralmevik.iOS.Views.Checkout
{
    /// <summary>
    /// The kinds of row the rewards list names. This version's list holds reward rows (each a
    /// CheckoutRewardsCellViewModel, shown by the reward list cell) and, without rewards, the
    /// no-data row; every other kind it names (headers, forms, editors, options, surcharge) has no
    /// row of its own here and maps to the no-data row, so only the first such mapping counts.
    /// </summary>
    public partial class CheckoutRewardsListViewController
    {
        private static ICellMapping NoDataRow => new CellMapping<EmptyStateCellViewModel, EmptyStateTableViewCell>();

        private ICellMapping RewardProductItem => new CellMapping<RewardListCellViewModel, RewardListTableViewCell>();
        private ICellMapping RewardsRegularHeader => NoDataRow;
        private ICellMapping RewardsSpecialHeader => NoDataRow;
        private ICellMapping WarrantyRegisterForm => NoDataRow;
        private ICellMapping CategoryHeaderAndDropdown => NoDataRow;
        private ICellMapping ButtonCell => NoDataRow;
        private ICellMapping CustomemrInfoFormCell => NoDataRow;
        private ICellMapping QuantityEditor => NoDataRow;
        private ICellMapping AffirmOptionsCell => NoDataRow;
        private ICellMapping SurchargeCell => NoDataRow;
    }
}
