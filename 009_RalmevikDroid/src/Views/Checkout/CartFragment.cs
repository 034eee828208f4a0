/*
 * Presents CartViewModel as a recycler-view fragment in the ModalViewModel activity's
 * content_frame, on the back stack, using the fragment_cart layout.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Droid.Tools;
using Ralmevik.Droid.ViewModels;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using AndroidX.RecyclerView.Widget;

namespace Ralmevik.Droid.Views.Checkout
{
    [MvxFragmentPresentation(typeof(ModalViewModel), Resource.Id.content_frame, AddToBackStack = true)]
    [Register(nameof(CartFragment))]
    public class CartFragment : BaseRecyclerViewFragment<CartViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_cart;
		/// <summary>
		/// Each read builds a new vertical DividerItemDecoration from the current Context, which
		/// draws a divider between list rows.
		/// </summary>
		protected override DividerItemDecoration DividerDecoration => new(Context, (int)Orientation.Vertical);
    }
}
