/*
 * Shows the rewards step of checkout as a list titled Rewards. ViewModelMappings gives the base
 * list controller the cell mappings it may use for this screen's rows, from the regular and
 * special reward headers through warranty, product, category, button, customer info and quantity
 * cells to the Affirm options and surcharge cells.
 */
using System.Collections.Generic;
using Foundation;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.Tools.Helpers;
using UIKit;

namespace Ralmevik.iOS.Views.Checkout
{
    public partial class CheckoutRewardsListViewController : Ralmevik.iOS.View.Base.BaseListViewController<CheckoutRewardsListViewModel>
    {
        #region Ctor
        public override System.Collections.Generic.IEnumerable<Ralmevik.iOS.Tools.Helpers.ICellMapping> ViewModelMappings
        {
            get
            {
                // A new list is built on every read.
                return new System.Collections.Generic.List<Ralmevik.iOS.Tools.Helpers.ICellMapping>
                {
                    this.RewardsRegularHeader,
                    this.RewardsSpecialHeader,
                    this.WarrantyRegisterForm,
                    this.RewardProductItem,
                    this.CategoryHeaderAndDropdown,
                    this.ButtonCell,
                    this.CustomemrInfoFormCell,
                    this.QuantityEditor,

                    //adding AffirmOptions: 
                    this.AffirmOptionsCell,

                    //* sSurcharge Cell
                    this.SurchargeCell                     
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
