/*
 * Presents CheckoutAddressListViewModel as a recycler-view fragment in the ModalViewModel
 * activity's content_frame on the back stack. It uses the fragment_list_with_anchor layout,
 * vertical dividers and a PagedAdapter for its rows.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Droid.Adapters;
using Ralmevik.Droid.Tools;
using Ralmevik.Droid.ViewModels;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.DroidX.RecyclerView;

namespace Ralmevik.Droid.Views.Checkout
{
    [MvxFragmentPresentation(typeof(ModalViewModel), Resource.Id.content_frame, AddToBackStack = true)]
    [Register(nameof(CheckoutAddressListFragment))]
    public class CheckoutAddressListFragment : BaseRecyclerViewFragment<CheckoutAddressListViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_list_with_anchor;

        protected override DividerItemDecoration DividerDecoration => new(Context, (int)Orientation.Vertical);

        /// <summary>
        /// Casts the fragment's BindingContext to the Android binding context that PagedAdapter
        /// takes; if the context is not an IMvxAndroidBindingContext, the cast throws
        /// InvalidCastException.
        /// </summary>
        protected override IMvxRecyclerAdapter GetRecyclerViewAdapter()
        {
            return new PagedAdapter((IMvxAndroidBindingContext)BindingContext);
        }
    }
}
