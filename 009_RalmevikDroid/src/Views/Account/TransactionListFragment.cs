/*
 * Lists transactions with a PagedAdapter over the fragment_transaction_list layout. The attribute
 * names both the modal host activity and PerksTabFragment as hosts, targets content_frame, and
 * adds the fragment to the back stack.
 */
using Android.Runtime;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.DroidX.RecyclerView;
using Android.OS;
using Android.Views;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.Views.Base;
using Ralmevik.Droid.Adapters;

namespace Ralmevik.Droid.Views.Account
{
    [Register("TransactionListFragment")]
    [MvxFragmentPresentation(FragmentHostViewType = typeof(PerksTabFragment),
                             FragmentContentId = Resource.Id.content_frame,
                             AddToBackStack = true,
                             ActivityHostViewModelType = typeof(Droid.ViewModels.ModalViewModel))]
    public class TransactionListFragment : BaseRecyclerViewFragment<TransactionListViewModel>
    {
        protected override IMvxRecyclerAdapter GetRecyclerViewAdapter() => new PagedAdapter(this.BindingContext);
        protected override int FragmentId => Resource.Layout.fragment_transaction_list;
    }
}
