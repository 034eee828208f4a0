/*
 * Maps the three selection handlers of a selection cell to pool shapes and reports each through
 * UpdateValue. Selection one gives rectangular, two gives square and three gives oval, whatever
 * order the handlers are declared in.
 */
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
	public class PoolShapeSelectionCellViewModel : BaseSelectionCellViewModel<PoolShape>
	{
		protected override void HandleSelectionOne()
        {
            UpdateValue(PoolShape.Rectangular);
        }

        protected override void HandleSelectionThree()
        {
            UpdateValue(PoolShape.Oval);
        }

        protected override void HandleSelectionTwo()
        {
            UpdateValue(PoolShape.Square);
        }
	}
}
