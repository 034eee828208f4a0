/*
 * Lists member deals during checkout using the shared list controller and
 * CheckoutMemberDealsListViewModel. The list's cell-mapping override tells the base controller
 * which table cell class renders each item view model. The constructor and ViewDidLoad add nothing
 * beyond the base class's behaviour.
 */
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.Application;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Checkout
{
    public class CheckoutMemberDealsListViewController : BaseListViewController<CheckoutMemberDealsListViewModel>
    {
        public CheckoutMemberDealsListViewController() : base()
        {
        }

        /// <summary>A deal offered in checkout is shown by the member deal row.</summary>
        public override System.Collections.Generic.IEnumerable<ICellMapping> ViewModelMappings => new ICellMapping[]
        {
            new ViewModelToCellMapping<Ralmevik.Core.ViewModels.Cells.MemberDealListCellViewModel, Ralmevik.iOS.Views.Cells.MemberDealListTableViewCell>()
        };

        /// <summary>
        /// Only forwards to the base, which sets up the table and applies the cell mappings
        /// declared above.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
        }
    }
}
