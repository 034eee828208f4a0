/*
 * Presents OrderSummaryViewModel as a recycler-view fragment in the ModalViewModel activity's
 * content_frame on the back stack, using the fragment_order_summary layout. Rows come from
 * OrderSummaryRecyclerViewAdapter rather than a default adapter, dividers are chosen by cell
 * layout, and back presses go to the view model's BackCommand.
 */
using System.Collections.Generic;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Droid.Adapters;
using Ralmevik.Droid.CustomViews;
using Ralmevik.Droid.Tools;
using Ralmevik.Droid.ViewModels;
using Ralmevik.Droid.Views.Base;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using AndroidX.RecyclerView.Widget;

namespace Ralmevik.Droid.Views.Checkout
{
    [MvxFragmentPresentation(typeof(ModalViewModel), Resource.Id.content_frame, AddToBackStack = true)]
    [Register(nameof(OrderSummaryFragment))]
    public class OrderSummaryFragment : BaseRecyclerViewFragment<OrderSummaryViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_order_summary;
        /// <summary>
        /// Lists the cell layouts that DividerItemDecorationByType handles by type; the list and
        /// the decoration are rebuilt on each read of the property.
        /// </summary>
        protected override DividerItemDecoration DividerDecoration => new DividerItemDecorationByType(Context, (int)Orientation.Vertical, new List<int> {
            Resource.Layout.OrderDetailsCartProductCell,
            Resource.Layout.AppliedPromoCodeCell,
            Resource.Layout.PromoCodeCell,
            Resource.Layout.OrderSummaryPaymentMethodCell,
            Resource.Layout.ApplyRewardCell,
            Resource.Layout.CheckoutAvailableRewardCell,
            Resource.Layout.RoundedTextHeaderCell,
            Resource.Layout.MarginedTextHeaderCell,
            Resource.Layout.CustomHorizontalSeparatorCell,
            Resource.Layout.OrderSummaryAddressCell,
            Resource.Layout.RoundedTitleButtonCell,
            Resource.Layout.AppliedPromoCodeCell,
            Resource.Layout.PromoCodeCell,
            Resource.Layout.GiftCardDetailCell,
            Resource.Layout.OrderSummaryTitleCell,
            Resource.Layout.OrderSummaryTotalCell,
            Resource.Layout.OrderSummaryTermsAndConditionsCell,
            Resource.Layout.ShippingMethodsCell,
            Resource.Layout.ReviewPickupPersonCell
        });

        /// <summary>
        /// Requires BindingContext to be an IMvxAndroidBindingContext; otherwise the cast throws
        /// InvalidCastException.
        /// </summary>
        protected override IMvxRecyclerAdapter GetRecyclerViewAdapter()
        {
            return new OrderSummaryRecyclerViewAdapter((IMvxAndroidBindingContext)BindingContext);
        }

        /// <summary>
        /// Does not call base.OnBackPressed; BackCommand decides what happens, and true is
        /// returned.
        /// </summary>
        public override bool OnBackPressed()
        {
            ViewModel.BackCommand.Execute();
            return true;
        }
    }
}
