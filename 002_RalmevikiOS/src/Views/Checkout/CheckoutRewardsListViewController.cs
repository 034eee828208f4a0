using System.Collections.Generic;
using Foundation;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.Tools.Helpers;
using UIKit;

namespace Ralmevik.iOS.Views.Checkout
{
    public class CheckoutRewardsListViewController : Ralmevik.iOS.View.Base.BaseListViewController<CheckoutRewardsListViewModel>
    {
        #region Ctor
        /// <summary>
        /// Lists every cell type this screen can create. A view model item with no mapping here has
        /// no cell.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Ralmevik.iOS.Tools.Helpers.ICellMapping> ViewModelMappings
        {
            get
            {
                return new System.Collections.Generic.List<Ralmevik.iOS.Tools.Helpers.ICellMapping>
                {
                    // Each reward row (a CheckoutRewardsCellViewModel) is shown by the reward list cell.
                    new CellMapping<Ralmevik.Core.ViewModels.Cells.RewardListCellViewModel, Ralmevik.iOS.Views.Cells.RewardListTableViewCell>()
                };
            }
        }
        #endregion

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            Title = "Rewards";
        }
    }
}
