/*
 * Serves as the shared MvvmCross recycler adapter for the other adapters here. It creates each
 * holder as usual, then stretches product item rows to the full height of the list.
 */
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;

namespace Ralmevik.Droid.Adapters
{
    public class PolymorphicRecyclerViewAdapter : MvxRecyclerAdapter
    {
        public PolymorphicRecyclerViewAdapter() { }

        public PolymorphicRecyclerViewAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
        }

        protected PolymorphicRecyclerViewAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Subclasses call this override first and then add their own changes, so they all keep the
        /// product item sizing.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            RecyclerView.ViewHolder returnableHolder = base.OnCreateViewHolder(parent, viewType);
            
            // viewType is the row's layout resource id. Only rows inflated from product_item are
            // resized.
            if(viewType == Resource.Layout.product_item)
            {
                int height = parent.MeasuredHeight;
                var layoutParams = returnableHolder.ItemView.LayoutParameters;

                // The holder uses the parent's measured height, so one product item fills the
                // whole visible height of the list. The layout params are assigned back to apply
                // the new height.
                layoutParams.Height = height;
                returnableHolder.ItemView.LayoutParameters = layoutParams;
            }
           
            return returnableHolder;
        }
    }
}
