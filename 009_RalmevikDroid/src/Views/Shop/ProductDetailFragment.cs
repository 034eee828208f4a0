/*
 * Shows a product's details as a recycler list in the modal host and keeps a cart icon with a
 * count badge in the options menu. OnCreateView binds two view model values into this fragment.
 * The expand interaction's requests update one cell on the UI thread, refresh that row, then run
 * the caller's callback. The cart item count redraws the badge and invalidates the menu. Tapping
 * the cart item runs the view model's view-cart command.
 */
using Android.Animation;
using Android.App;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Cheeseknife;
using Google.Android.Material.FloatingActionButton;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.Droid.Adapters;
using Ralmevik.Droid.Tools;
using Ralmevik.Droid.Tools.Helpers;
using Ralmevik.Droid.ViewModels;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Color;
using MvvmCross.Plugin.Color.Platforms.Android;
using MvvmCross.ViewModels;
using System;

namespace Ralmevik.Droid.Views.Shop
{
    [MvxFragmentPresentation(typeof(ModalViewModel), Resource.Id.content_frame, true)]
    public class ProductDetailFragment : BaseRecyclerViewFragment<ProductDetailViewModel>
    {
        /// <summary>
        /// Follows the view model's cart-button flag, and defaults to true while no view model is
        /// set.
        /// </summary>
        protected override bool DoesSetOptionsMenu => ViewModel?.ShouldShowCartButton ?? true;
        protected override int FragmentId => Resource.Layout.product_detail_fragment;
        private IMvxInteraction<ExpandCellArgs> _expandCellAnimation;

        protected override IMvxRecyclerAdapter GetRecyclerViewAdapter() => new ProductDetailRecyclerAdapter(BindingContext);
        public IMvxInteraction<ExpandCellArgs> ExpandCellAnimation
        {
            get => _expandCellAnimation;
            set
            {
                // Detaching from the previous interaction stops a rebinding from leaving two
                // handlers, which would refresh the cell twice per request.
                if (_expandCellAnimation != null)
                {
                    _expandCellAnimation.Requested -= ToggleDespriction;
                }
                _expandCellAnimation = value;
                _expandCellAnimation.Requested += ToggleDespriction;
            }
        }

        private int _badgeCount;
        public int BadgeCount
        {
            get => _badgeCount;
            set
            {
                _badgeCount = value;
                // CartMenu is null until the options menu is created, so an early count update
                // only stores the value; OnCreateOptionsMenu then draws the badge from the view
                // model's count.
                CartMenu?.SetBadge(Activity, value);
                // Invalidating makes Android rebuild the menu, which calls OnCreateOptionsMenu
                // again and reloads the icon and badge.
                Activity.InvalidateOptionsMenu();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            
            // Once applied, the binding pushes the view model's interaction into the
            // ExpandCellAnimation setter, which subscribes ToggleDespriction.
            this.CreateBinding(this).For(p => p.ExpandCellAnimation)
                                    .To((ProductDetailViewModel vm) => vm.ExpandCellAnimation).Apply();
            this.CreateBinding(this).For(p => p.BadgeCount)
                                    .To((ProductDetailViewModel vm) => vm.CartItemCount).Apply();

            MvxActivity.ToggleToolbarVisbility(true);
            return view;
        }

        void ToggleDespriction(object sender, MvxValueEventArgs<ExpandCellArgs> vargs)
        {
            // The adapter notification touches views, so the work is posted to the UI thread; when
            // the fragment is detached Activity is null and the whole request is dropped, callback
            // included.
            Activity?.RunOnUiThread(() =>
            {
                ExpandCellArgs args = vargs.Value;
                bool expnded = args.Toggled;
                Action callBack = args.Callback;

                // The cell is updated before NotifyItemChanged so the row rebound at args.Index
                // shows the new state, and the callback runs only after that change is queued.
                args.UpdateCell();

                (recyclerView.Adapter as MvvmCross.DroidX.RecyclerView.MvxRecyclerAdapter)?.NotifyItemChanged(args.Index);

                callBack();
            });
        }

        protected LayerDrawable CartMenu;
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.cart_menu, menu);
            // Keeping the icon as a layer drawable lets the BadgeCount setter redraw the badge
            // without inflating the menu again.
            CartMenu = (LayerDrawable)menu.FindItem(Resource.Id.cart).Icon;
            CartMenu.SetBadge(Activity, ViewModel.CartItemCount);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The cart tap is reported as handled; every other item falls through to the base
            // handler.
            if (item.ItemId == Resource.Id.cart)
            {
                ((IMvxCommand)ViewModel.ViewCartCommand)?.Execute();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
