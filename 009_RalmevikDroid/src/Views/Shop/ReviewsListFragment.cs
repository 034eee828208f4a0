/*
 * Shows a list of reviews in the modal host's content frame, added to the back stack, through the
 * shared recycler fragment base. A paged adapter feeds the list, and vertical dividers separate
 * the items; the layout and the remaining setup come from that base.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.FloatingActionButton;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.Droid.Adapters;
using Ralmevik.Droid.Tools.Helpers;
using Ralmevik.Droid.ViewModels;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Plugin.Color;
using MvvmCross.Plugin.Color.Platforms.Android;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.WeakSubscription;
using View = Android.Views.View;
using MvvmCross.Binding.BindingContext;
using Cheeseknife;
using Android.Widget;

namespace Ralmevik.Droid.Views.Shop
{
    [MvxFragmentPresentation(typeof(ModalViewModel), Resource.Id.content_frame, true)]
    public class ReviewsListFragment : BaseRecyclerViewFragment<ReviewsListViewModel>
    {
        protected override IMvxRecyclerAdapter GetRecyclerViewAdapter() => new PagedAdapter(BindingContext);
        protected override DividerItemDecoration DividerDecoration => new DividerItemDecoration(Context, (int)Orientation.Vertical);
    }
}
