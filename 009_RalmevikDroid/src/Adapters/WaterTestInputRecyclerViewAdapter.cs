/*
 * Nests a second list in the water test's quantitative input section. When that section's holder
 * is created, its inner MvxRecyclerView gets its own polymorphic adapter, a fresh item template
 * selector and a flexbox layout manager.
 */
using System;
using Android.Runtime;
using Com.Google.Android.Flexbox;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Ralmevik.Droid.Adapters
{
    public class WaterTestInputRecyclerViewAdapter : PolymorphicRecyclerViewAdapter
    {
        public WaterTestInputRecyclerViewAdapter()
        {
        }

        public WaterTestInputRecyclerViewAdapter(IMvxAndroidBindingContext bindingContext)
            : base(bindingContext)
        {

        }

        protected WaterTestInputRecyclerViewAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {

        }

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(Android.Views.ViewGroup parent, int viewType)
        {
            var viewHolder = base.OnCreateViewHolder(parent, viewType);

            if (viewType == Resource.Layout.item_water_test_quantitative_input_section)
            {
                // FlexDirection.Row lays the inner items out horizontally from the start edge.
                var layoutManager = new FlexboxLayoutManager(parent.Context, FlexDirection.Row);

                var innerRecyclerView = viewHolder.ItemView.FindViewById<MvxRecyclerView>(Resource.Id.testInputRecyclerView);
                // Each section holder gets a separate inner adapter, and all of them share the
                // outer BindingContext.
                innerRecyclerView.Adapter = new PolymorphicRecyclerViewAdapter(BindingContext);
                innerRecyclerView.ItemTemplateSelector = new ItemTemplateSelector();

                // Configured here because a holder is created only once, even though it may be
                // rebound many times.
                innerRecyclerView.SetLayoutManager(layoutManager);
            }

            return viewHolder;
        }
    }
}
