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
        protected override DividerItemDecoration DividerDecoration => new DividerItemDecorationByType(Context, (int)Orientation.Vertical, new List<int> {
            2131492964,
            2131492901,
            2131492994,
            2131492968,
            2131492903,
            2131492909,
            2131493011,
            2131492963,
            2131492914,
            2131492965,
            2131493012,
            2131492901,
            2131492994,
            2131492945,
            2131492970,
            2131492971,
            2131492969,
            2131493019,
            2131493003
        });

        protected override IMvxRecyclerAdapter GetRecyclerViewAdapter()
        {
            return new OrderSummaryRecyclerViewAdapter((IMvxAndroidBindingContext)BindingContext);
        }

        /// <summary>
        /// Back goes through the view model's back command so the view model decides where the user
        /// lands.
        /// </summary>
        public override bool OnBackPressed()
        {
            ViewModel.BackCommand.Execute();
            return true;
        }
    }
}
