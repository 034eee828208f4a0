/*
 * Lays out the subcategory list as a two-column grid. Because this extends the paged adapter,
 * reaching the load-more row still asks for the next page.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using FFImageLoading;
using FFImageLoading.Views;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Droid.CustomViews;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Ralmevik.Droid.Adapters
{
    public class SubcategoriesRecyclerViewAdapter : PagedAdapter
    {
        public SubcategoriesRecyclerViewAdapter() { }

        public SubcategoriesRecyclerViewAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
        }

        protected SubcategoriesRecyclerViewAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            RecyclerView.ViewHolder returnableHolder = base.OnCreateViewHolder(parent, viewType);

            if (viewType == Resource.Layout.subcategory_list)
            {
                // A layout manager can belong to only one RecyclerView, so every created holder
                // gets its own two-column GridLayoutManager.
                var gridLayout = new GridLayoutManager(parent.Context, 2);
                // The grid is applied to the inner list of a subcategory_list row, not to the
                // outer list.
                var inner = returnableHolder.ItemView.FindViewById<VerticalRecyclerView>(Resource.Id.innerSubCategory);
                inner.SetLayoutManager(gridLayout);
            }

            return returnableHolder;
        }
    }
}
