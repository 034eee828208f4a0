/*
 * Presents OrderConfirmationViewModel in the ModalViewModel activity's content_frame on the back
 * stack, using fragment_form_list, with dividers chosen by cell layout. While it is shown, it
 * hides the up indicator and sends back presses to the view model.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Droid.CustomViews;
using Ralmevik.Droid.Tools;
using Ralmevik.Droid.ViewModels;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using AndroidX.RecyclerView.Widget;

namespace Ralmevik.Droid.Views.Checkout
{
    [MvxFragmentPresentation(typeof(ModalViewModel), Resource.Id.content_frame, AddToBackStack = true)]
    [Register(nameof(OrderConfirmationFragment))]
	public class OrderConfirmationFragment : BaseRecyclerViewFragment<OrderConfirmationViewModel>
	{
        protected override int FragmentId => Resource.Layout.fragment_form_list;
    	protected override DividerItemDecoration DividerDecoration => new DividerItemDecorationByType(Context, (int)Orientation.Vertical, new List<int>{
            Resource.Layout.OrderConfirmationHeaderCell,
            Resource.Layout.OrderConfirmationPaymentDetailCell,
            Resource.Layout.CustomHorizontalSeparatorCell,
            Resource.Layout.RoundedTextHeaderCell,
            Resource.Layout.OrderSummaryTotalCell,
            Resource.Layout.LeftAlignTitleSubtitleButtonCell
        });

        public override bool UpdatesBackButton => true;

        public override void OnResume()
        {
            // base.OnResume runs first. The as-cast yields null when the host activity is not a
            // ModalActivity, and the null-conditional call then does nothing.
            base.OnResume();
            (MvxActivity as ModalActivity)?.UpdateUpIndicator(false);
		}

        /// <summary>
        /// base.OnBackPressed is never called: a back press only runs BackCommand, and true is
        /// returned.
        /// </summary>
        public override bool OnBackPressed()
        {
            ViewModel.BackCommand.Execute();
            return true;
        }
    }
}
