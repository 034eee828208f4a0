/*
 * Adds one step to how order summary rows are created. After the shared adapter builds each
 * holder, the payment row's policy text is made to respond to taps on the links inside it.
 */
using System;
using Android.Runtime;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Ralmevik.Droid.CustomViews;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Ralmevik.Droid.Adapters
{
    /// <summary>
    /// Keeps the base adapter's handling of product rows and adds setup for the payment row only.
    /// </summary>
    public class OrderSummaryRecyclerViewAdapter : PolymorphicRecyclerViewAdapter
    {
        public OrderSummaryRecyclerViewAdapter() { }

        public OrderSummaryRecyclerViewAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
        }

        protected OrderSummaryRecyclerViewAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            RecyclerView.ViewHolder returnableHolder = base.OnCreateViewHolder(parent, viewType);

            const int paymentType = Resource.Layout.order_summary_payment;

            // viewType holds the layout resource id of the row's template, so this check matches
            // only rows inflated from order_summary_payment.
            if (viewType == paymentType)
            {
                var txtPolicy = returnableHolder.ItemView.FindViewById<TextView>(Resource.Id.txtPolicy);
                // Without LinkMovementMethod, links in the TextView's text are drawn but do not
                // respond to taps.
                txtPolicy.MovementMethod = LinkMovementMethod.Instance;
            }

            return returnableHolder;
        }
    }
}
