/*
 * Presents the perks transaction history in content_frame of the modal host with a PagedAdapter.
 * The attribute leaves AddToBackStack at its default, and FragmentId is not overridden.
 */
using Android.Runtime;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.Views.Base;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Ralmevik.Droid.Adapters;

namespace Ralmevik.Droid.Views.Account
{
    [Register("PerksTransactionHistoryListFragment")]
    [MvxFragmentPresentation(ActivityHostViewModelType = typeof(Droid.ViewModels.ModalViewModel),
                             FragmentContentId = Resource.Id.content_frame)]
    public class PerksTransactionHistoryListFragment : BaseRecyclerViewFragment<PerksTransactionHistoryListViewModel>
    {
        protected override IMvxRecyclerAdapter GetRecyclerViewAdapter() => new PagedAdapter(BindingContext);
    }
}
