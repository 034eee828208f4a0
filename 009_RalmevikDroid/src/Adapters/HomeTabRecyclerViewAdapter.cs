/*
 * Adds setup for the home tab's shortcuts row on top of the polymorphic adapter. When that row's
 * holder is created, its nested snapping list gets indicator drawables, an indicator container and
 * a horizontal layout manager.
 */
using System;
using Android.Runtime;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Ralmevik.Droid.Adapters
{
    public class HomeTabRecyclerViewAdapter : PolymorphicRecyclerViewAdapter
    {
        public HomeTabRecyclerViewAdapter()
        {
        }

        public HomeTabRecyclerViewAdapter(IMvxAndroidBindingContext bindingContext)
            : base(bindingContext)
        {

        }

        /// <summary>
        /// The Xamarin runtime calls this constructor when it wraps an existing Java object.
        /// </summary>
        protected HomeTabRecyclerViewAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {

        }

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(Android.Views.ViewGroup parent, int viewType)
        {
            var viewHolder = base.OnCreateViewHolder(parent, viewType);

            if (viewType == Resource.Layout.item_hometab_shortcuts)
            {
                var recyclerView = viewHolder.ItemView.FindViewById<Ralmevik.Droid.CustomViews.SnapRecyclerViewWithIndicators>(Resource.Id.PerksAndShortcuts);
                // The unselected drawable comes first, then the selected one.
                recyclerView.SetIndicatorColorResources(Resource.Drawable.INDICATOR_PERK_LARGE_UNSELECTED, Resource.Drawable.INDICATOR_PERK_LARGE_SELECTED);
                recyclerView.IndicatorContainer = viewHolder.ItemView.FindViewById<Android.Widget.LinearLayout>(Resource.Id.PerksAndShortcutsIndicatorContainer);

                // A new manager is made for each holder, since a layout manager cannot be shared
                // between recycler views. It is horizontal and not reversed.
                var layoutManager = new AndroidX.RecyclerView.Widget.LinearLayoutManager(parent.Context, Android.Widget.LinearLayout.Horizontal, false);
                recyclerView.SetLayoutManager(layoutManager);
            }

            return viewHolder;
        }
    }
}
