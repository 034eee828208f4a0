/*
 * Sets up the nested horizontal lists inside product detail rows. The image row becomes a snapping
 * carousel with dot indicators, and the questions row gets a horizontal layout manager. Product
 * item sizing is still done in the base adapter.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Ralmevik.Droid.CustomViews;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Ralmevik.Droid.Adapters
{
    public class ProductDetailRecyclerAdapter : PolymorphicRecyclerViewAdapter
    {
        public ProductDetailRecyclerAdapter() { }

        public ProductDetailRecyclerAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
        }

        protected ProductDetailRecyclerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            RecyclerView.ViewHolder returnableHolder = base.OnCreateViewHolder(parent, viewType);

            // Each branch finds a nested list in the new holder. A layout manager can be attached
            // to only one RecyclerView, so every holder gets a new one.
            if (viewType == Resource.Layout.product_detail_images)
            {
                var element = returnableHolder.ItemView.FindViewById<SnapRecyclerViewWithIndicators>(Resource.Id.order_image_parallax);
                // The first drawable is used for unselected dots and the second for the selected
                // dot.
                element.SetIndicatorColorResources(Resource.Drawable.not_selected_dot, Resource.Drawable.selected_dot);
                // The indicator dots are placed in the LinearLayout with id indicator, which sits
                // in the same item view.
                element.IndicatorContainer = returnableHolder.ItemView.FindViewById<LinearLayout>(Resource.Id.indicator);

                // A horizontal LinearLayoutManager with reverseLayout false scrolls the images
                // left to right.
                element.SetLayoutManager(new LinearLayoutManager(parent.Context, LinearLayoutManager.Horizontal, false));
            }
            else if (viewType == Resource.Layout.product_detail_questions)
            {
                // The questions row reuses the expandableStores id, but here it holds a
                // SnapRecyclerView with its own horizontal layout manager.
                var element = returnableHolder.ItemView.FindViewById<SnapRecyclerView>(Resource.Id.expandableStores);
                element.SetLayoutManager(new LinearLayoutManager(parent.Context, LinearLayoutManager.Horizontal, false));
            }

            return returnableHolder;
        }
    }
}
