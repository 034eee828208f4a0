/*
 * Presents CheckoutPaymentMethodsViewModel as a recycler-view fragment in the ModalViewModel
 * activity's content_frame on the back stack, using fragment_list_with_anchor.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Droid.CustomViews;
using Ralmevik.Droid.Tools;
using Ralmevik.Droid.ViewModels;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Ralmevik.Droid.Views.Checkout
{
    [MvxFragmentPresentation(typeof(ModalViewModel), Resource.Id.content_frame, AddToBackStack = true)]
    [Register(nameof(CheckoutPaymentMethodsFragment))]
    public class CheckoutPaymentMethodsFragment : BaseRecyclerViewFragment<CheckoutPaymentMethodsViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_list_with_anchor;

        /// <summary>
        /// DividerItemDecorationByType receives the layout ids of the cell types it handles by
        /// type, here only TextHeaderCell; a new list and decoration are built on every read.
        /// </summary>
        protected override DividerItemDecoration DividerDecoration => new DividerItemDecorationByType(Context, (int)Orientation.Vertical, new List<int> {
            Resource.Layout.TextHeaderCell,
        });
    }
}
