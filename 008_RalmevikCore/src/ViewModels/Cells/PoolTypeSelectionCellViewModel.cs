/*
 * Fills the shared three-option selection base with pool type labels and icons, marks the starting
 * type, and reports each tap through the callback passed to the base.
 */
using System;

using Ralmevik.Core.Tools;
using Constants = Ralmevik.DTO.Constants;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// Three-option pool type picker. Options one to three map to Pool, Spa and Both respectively.
    /// </summary>
    public class PoolTypeSelectionCellViewModel : BaseSelectionCellViewModel<Constants.PoolType>
    {
        public PoolTypeSelectionCellViewModel(Constants.PoolType selectedTPoolType, Action<Constants.PoolType> onPoolTypeSelected) : base(onPoolTypeSelected)
        {
            HeaderText = Strings.Pool_Type.ToUpper();
            SubTextOne = Strings.Pool_Only;
            SubTextTwo = Strings.Spa_Only;
            SubTextThree = Strings.Pool_and_Spa;
            ImageSourceOne = "ic_poolprofile";
            ImageSourceTwo = "ic_spaonly";
            ImageSourceThree = "ic_poolspa";

            SetFromSelectedType(selectedTPoolType);
        }

        /// <summary>
        /// Each handler marks its option before invoking the callback, so the cell already shows
        /// the choice when the owner reacts; the three handlers differ only in the value.
        /// </summary>
        protected override void HandleSelectionOne()
        {
            SetFromSelectedType(Constants.PoolType.PoolOnly);
            OnValueSelected.Invoke(Constants.PoolType.PoolOnly);
        }

        protected override void HandleSelectionTwo()
        {
            SetFromSelectedType(Constants.PoolType.SpaOnly);
            OnValueSelected.Invoke(Constants.PoolType.SpaOnly);
        }

        protected override void HandleSelectionThree()
        {
            SetFromSelectedType(Constants.PoolType.PoolAndSpa);
            OnValueSelected.Invoke(Constants.PoolType.PoolAndSpa);
        }

        protected override bool IsSelected(Constants.PoolType selectedType, int selectionValue)
        {
            // The option value is cast straight to PoolType, so the comparison is by the enum's
            // numeric value.
            var poolTypeValue = (Constants.PoolType)selectionValue;

            return selectedType == poolTypeValue;
        }
    }
}
