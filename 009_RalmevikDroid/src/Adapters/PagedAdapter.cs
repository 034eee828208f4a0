/*
 * Starts loading the next page when the list scrolls to its load-more row. When that row is bound,
 * the adapter asks its items source to load more, but only if the source supports paging.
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
    public class PagedAdapter : PolymorphicRecyclerViewAdapter
    {
        public PagedAdapter() { }

        public PagedAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
        }

        protected PagedAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            // The load-more cell is bound only when it becomes visible, which happens when the
            // user reaches the end of the loaded items.
            if(GetItem(position) is LoadMoreCellViewModel loadMore)
            {
                // If ItemsSource is not an IPaginatedObservableCollection, the cast gives null and
                // nothing is loaded. The task is not awaited, so binding does not wait for the
                // load.
                var source = ItemsSource as IPaginatedObservableCollection;
                source?.LoadMoreAsync();
            }
        }
    }
}
