/*
 * Maps the three selection handlers of a selection cell to pool types and reports each through
 * UpdateValue. Selection one gives aboveground vinyl, two gives fiberglass and three gives
 * concrete.
 */
using Ralmevik.DTO.Constants;

namespace Ralmevik.Core.ViewModels.Cells
{
	public class PoolTypeSelectionCellViewModel : BaseSelectionCellViewModel<PoolType>
	{
        protected override void HandleSelectionOne()
        {
            UpdateValue(PoolType.AbovegroundVinyl);
        }

        protected override void HandleSelectionTwo()
        {
            UpdateValue(PoolType.Fiberglass);
        }

		protected override void HandleSelectionThree()
		{
            UpdateValue(PoolType.Concrete);
		}
	}
}
