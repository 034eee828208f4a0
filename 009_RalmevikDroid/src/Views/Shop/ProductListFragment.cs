/*
 * Lists the products of a category as a recycler inside the shop tab's fragment container, added
 * to the back stack. Touching the search field does not start typing there: OnTouch consumes the
 * touch and runs the view model's editing-started command instead. The title view is bound to the
 * filter title and filter command, a change of the list items scrolls back to the top, and back
 * presses go to the view model.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Cheeseknife;
using Google.Android.Material.FloatingActionButton;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.Droid.Adapters;
using Ralmevik.Droid.Interfaces;
using Ralmevik.Droid.Presenter;
using Ralmevik.Droid.Tools.Helpers;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Color;
using MvvmCross.Plugin.Color.Platforms.Android;
using System;
using MvvmCross.Binding.BindingContext;
using MvvmCross.WeakSubscription;
using View = Android.Views.View;

namespace Ralmevik.Droid.Views.Shop
{
    [Register(nameof(ProductListFragment))]
    [MvxFragmentPresentation(FragmentHostViewType = typeof(ShopTabFragment), FragmentContentId = Resource.Id.frag_container, AddToBackStack = true)]
    public class ProductListFragment : BaseRecyclerViewFragment<ProductsListViewModel>, View.IOnTouchListener
    {
        /// <summary>
        /// Holds the weak subscription to ListItems changes; the subscription lasts only while this
        /// token is referenced.
        /// </summary>
        IDisposable _token;
        
        [InjectView(Resource.Id.search_field)]
        EditText _searchField {get;set;}

        [InjectView(Resource.Id.title)]
        TextView _filterButton { get; set; }

        protected override int FragmentId => Resource.Layout.product_list_fragment;

        protected override IMvxRecyclerAdapter GetRecyclerViewAdapter() => new SubcategoriesRecyclerViewAdapter(BindingContext);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The subscription is made before the base builds the view, so OnListItemsChanged
            // relies on recyclerView being set by the time ListItems changes.
            _token = ViewModel.WeakSubscribe(() => ViewModel.ListItems, OnListItemsChanged);

            View view = base.OnCreateView(inflater, container, savedInstanceState);
            // Touches on the field are routed to OnTouch; the listener is removed again in
            // OnDestroy.
            _searchField.SetOnTouchListener(this);

            // Binds the title view's click to the filter command and its text to the filter title.
            this.CreateBinding(_filterButton).For("Click").To((ProductsListViewModel vm) => vm.FilterCommand).Apply();
            this.CreateBinding(_filterButton).To((ProductsListViewModel vm) => vm.FilterTitle).Apply();

            return view;
        }
        
        public override void OnDestroy()
        {
            _searchField.SetOnTouchListener(null);
            base.OnDestroy();
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
            {
                ViewModel.OnEditingStartedCommand?.Execute();
            }
            // Every touch is consumed, so the field itself never takes focus or opens the
            // keyboard.
            return true;
        }

        public override bool OnBackPressed()
        {
            // Back is always reported as handled, leaving the navigation to the view model's back
            // command.
            ViewModel.BackCommand.Execute();
            return true;
        }

        void OnListItemsChanged(object sender, EventArgs e)
        {
            // A new item list starts at the first position instead of keeping the old scroll
            // offset.
            recyclerView.ScrollToPosition(0);
        }
    }
}
