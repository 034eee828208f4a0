/*
 * Shows the details of one transaction under the perks tab, added to the back stack, with a
 * divider decoration built around a list of cell layouts.
 */
using System.Collections.Generic;

using Android.Runtime;

using AndroidX.RecyclerView.Widget;

using MvvmCross.Platforms.Android.Presenters.Attributes;

using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Droid.CustomViews;
using Ralmevik.Droid.Views.Base;

namespace Ralmevik.Droid.Views.Account
{
    [Register("TransactionDetailFragment")]
    [MvxFragmentPresentation(FragmentHostViewType = typeof(PerksTabFragment), 
                             FragmentContentId = Resource.Id.mainFragmentFrameLayout,
                             AddToBackStack = true)]
    public class TransactionDetailFragment : BaseRecyclerViewFragment<TransactionDetailsViewModel>
    {
        /// <summary>
        /// Five layouts are listed: subtotal, discount, tax and shipping, item cell and product
        /// cell. Each read builds a new decoration and list. When a new cell type is added, decide
        /// whether its layout belongs in this list.
        /// </summary>
        protected override DividerItemDecoration DividerDecoration => new DividerItemDecorationByType(
            this.Context,
            DividerItemDecoration.Vertical,
            new List<int>()
            {
                   Resource.Layout.cell_transactions_details_subtotal,
                   Resource.Layout.cell_transaction_details_discount,
                   Resource.Layout.cell_transactions_details_tax_and_shipping,
                   Resource.Layout.cell_transaction_details_item_cell,
                   Resource.Layout.cell_product_cell

            });
    }
}
