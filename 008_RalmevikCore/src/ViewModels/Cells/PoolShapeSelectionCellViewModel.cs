/*
 * Three-option pool shape picker: options one to three are Round, Oval and Rectangle, each with
 * its own label and image, and the base class keeps track of which one is marked. The constructor
 * marks the starting shape. Each option's handler marks its shape and then passes it to the
 * callback, so the cell already shows the choice when the callback runs.
 */
using System;

using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PoolShapeSelectionCellViewModel : BaseSelectionCellViewModel<PoolShape>
    {
        public PoolShapeSelectionCellViewModel(PoolShape selectedShape, Action<PoolShape> onPoolShapeSelected) : base(onPoolShapeSelected)
        {
            HeaderText = Strings.Pool_Shape.ToUpper();
            SubTextOne = Strings.Round;
            SubTextTwo = Strings.Oval;
            SubTextThree = Strings.Rectangle;
            ImageSourceOne = "ic_roundpool";
            ImageSourceTwo = "img_pooloval";
            ImageSourceThree = "img_rectpool";

            SetFromSelectedType(selectedShape);
        }

        protected override void HandleSelectionOne()
        {
            SetFromSelectedType(PoolShape.Round);
            OnValueSelected.Invoke(PoolShape.Round);
        }

        protected override void HandleSelectionTwo()
        {
            SetFromSelectedType(PoolShape.Oval);
            OnValueSelected.Invoke(PoolShape.Oval);
        }

        protected override void HandleSelectionThree()
        {
            SetFromSelectedType(PoolShape.Rectangle);
            OnValueSelected.Invoke(PoolShape.Rectangle);
        }

        protected override bool IsSelected(PoolShape selectedType, int selectionValue)
        {
            // The option value is cast straight to PoolShape, so the comparison is by the enum's
            // numeric value.
            var poolShapeValue = (PoolShape)selectionValue;

            return selectedType == poolShapeValue;
        }
    }
}
