using System;

using Ralmevik.Core.Tools;
using Constants = Ralmevik.DTO.Constants;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// Three-option pool type picker. Options one to three map to Pool, Both and Spa respectively.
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

            // Sets the initial visual selection only; no callback fires.
            SetFromSelectedType(selectedTPoolType);
        }

        protected override void HandleSelectionOne()
        {
            SetFromSelectedType(Constants.PoolType.Pool);
            // The visual state is updated before the callback runs.
            OnValueSelected.Invoke(Constants.PoolType.Pool);
        }

        protected override void HandleSelectionTwo()
        {
            SetFromSelectedType(Constants.PoolType.Both);
            OnValueSelected.Invoke(Constants.PoolType.Both);
        }

        protected override void HandleSelectionThree()
        {
            SetFromSelectedType(Constants.PoolType.Spa);
            OnValueSelected.Invoke(Constants.PoolType.Spa);
        }

        /// <summary>
        /// Correct only while the option numbering passed by the base class matches the PoolType
        /// enum values.
        /// </summary>
        protected override bool IsSelected(Constants.PoolType selectedType, int selectionValue)
        {
            var poolTypeValue = (Constants.PoolType)selectionValue;

            return selectedType == poolTypeValue;
        }
    }
}
