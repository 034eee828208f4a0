/*
 * Shows the pool profile list inside the My Pool tab's content frame and adds it to the back
 * stack, so Back returns to the previous screen. All behaviour comes from the base fragment and
 * this layout.
 */
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.Presenter;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Ralmevik.Droid.Views
{
    [Register(nameof(PoolProfileListFragment)), MvxFragmentPresentationAttribute(FragmentHostViewType = typeof(MyPoolTabFragment), FragmentContentId = Resource.Id.content_frame, AddToBackStack = true)]
    public class PoolProfileListFragment : BaseFragment<PoolProfileListViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_pool_profile_summary;
    }
}
