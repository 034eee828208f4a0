/*
 * Shows the detail lines of a perk transaction in content_frame of the modal host and adds the
 * fragment to the back stack. It uses a dedicated recycler adapter and a divider decoration that
 * is given a list of cell layouts. The presentation attribute names both a host activity and a
 * host fragment type.
 */
using System.Collections.Generic;
using Android.Runtime;
using AndroidX.RecyclerView.Widget;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Droid.Adapters;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.CustomViews;
using Ralmevik.Droid.Views.Base;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Ralmevik.Droid.Views.Account
{
    [Register("PerkTransactionDetailListFragment")]
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(Droid.ViewModels.ModalViewModel),
        FragmentHostViewType = typeof(PerksTabFragment),
        FragmentContentId = Resource.Id.content_frame,
        AddToBackStack = true)]
    public class PerkTransactionDetailListFragment : BaseRecyclerViewFragment<PerkTransactionDetailListViewModel>
    {
        protected override IMvxRecyclerAdapter GetRecyclerViewAdapter() => new PerkTransactionDetailRecyclerAdapter(base.BindingContext); 	
        /// <summary>
        /// The list passed to DividerItemDecorationByType holds one entry, the perks transaction
        /// detail cell layout, and a new list is built on each read.
        /// </summary>
        protected override DividerItemDecoration DividerDecoration => new DividerItemDecorationByType(
			this.Context,
			DividerItemDecoration.Vertical,
			new List<int>()
			{
				  Resource.Layout.cell_perks_transactions_detail
			});
    }
}
