/*
 * Acts as the root fragment of the Shop tab in the bottom bar, and other shop screens are
 * presented into its fragment container. Its recycler is laid out as a two-column grid whose span
 * sizes come from a custom lookup, and the layout's title view is hidden. Touching the search
 * field does not start typing there; OnTouch consumes the touch and runs the view model's
 * editing-started command.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Cheeseknife;
using Google.Android.Material.FloatingActionButton;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.Droid.Adapters;
using Ralmevik.Droid.Interfaces;
using Ralmevik.Droid.Presenter;
using Ralmevik.Droid.Tools.Helpers;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Plugin.Color;
using MvvmCross.Plugin.Color.Platforms.Android;
using System;
using View = Android.Views.View;

namespace Ralmevik.Droid.Views.Shop
{
    [Register(nameof(ShopTabFragment))]
    [MvxTabLayoutRootFragment(Title = "Shop",
       SelectedStateIconDrawable = Resource.Drawable.bottom_bar_shop_selected,
       UnselectedStateIconDrawable = Resource.Drawable.bottom_bar_shop_unselected)]
    public class ShopTabFragment : BaseRecyclerViewFragment<ShopTabViewModel>, ITabFragment, View.IOnTouchListener
    {
        [InjectView(Resource.Id.search_field)]
        EditText SearchField { get; set; }

        protected override int FragmentId => Resource.Layout.shop_tab_fragment;

        protected override IMvxRecyclerAdapter GetRecyclerViewAdapter() => new PolymorphicRecyclerViewAdapter(BindingContext);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            // Set after base.OnCreateView, so the grid replaces any layout manager configured
            // there.
            recyclerView.SetLayoutManager(GridLayout());

            view.FindViewById<TextView>(Resource.Id.title).Visibility = ViewStates.Gone;
            // The touch listener is removed again in OnDestroy.
            SearchField.SetOnTouchListener(this);

            return view;
        }

        public override void OnDestroy()
        {
            SearchField.SetOnTouchListener(null);
            base.OnDestroy();
        }

        GridLayoutManager GridLayout()
        {
            // Two columns, with GridLayoutSpanSize deciding how many of them each item spans.
            GridLayoutManager GridLayout = new GridLayoutManager(Context, 2);
            GridLayout.SetSpanSizeLookup(new GridLayoutSpanSize());
            return GridLayout;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
            {
                ViewModel.OnEditingStartedCommand?.Execute();
            }
            // Every touch is consumed, so the field never focuses or opens the keyboard on this
            // screen.
            return true;
        }

        /// <summary>
        /// Explicitly implements ITabFragment by forwarding to the fragment's own Activity.
        /// </summary>
        FragmentActivity ITabFragment.Activity => base.Activity;
    }
}
