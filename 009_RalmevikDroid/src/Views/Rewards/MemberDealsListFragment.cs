/*
 * Presents MemberDealListViewModel as a recycler-view fragment inside the PerksTabFragment host's
 * content_frame, on the back stack. It uses vertical dividers, rows from a PagedAdapter and the
 * base class's layout, since FragmentId is not overridden.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Ralmevik.Droid.Adapters;
using Ralmevik.Droid.Tools;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using Ralmevik.Core.ViewModels.Rewards;
using MvvmCross.DroidX.RecyclerView;

namespace Ralmevik.Droid.Views.Rewards
{
    [MvxFragmentPresentation(FragmentHostViewType = typeof(PerksTabFragment), FragmentContentId = Resource.Id.content_frame, AddToBackStack = true)]
    [Register(nameof(MemberDealsListFragment))]
    public class MemberDealsListFragment : BaseRecyclerViewFragment<MemberDealListViewModel>
    {
        protected override DividerItemDecoration DividerDecoration => new(Context, (int)Orientation.Vertical);

        /// <summary>
        /// The cast throws InvalidCastException unless BindingContext is an
        /// IMvxAndroidBindingContext.
        /// </summary>
        protected override IMvxRecyclerAdapter GetRecyclerViewAdapter() {
            return new PagedAdapter((IMvxAndroidBindingContext)BindingContext);
        }
    }
}
