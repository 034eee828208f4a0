/*
 * Shows the view model's items as horizontal pages in its own swipe layout. The view model's
 * SwitchIndexInteraction is bound to SwitchIndexAnimatedInteraction. Each request scrolls to the
 * requested page, either smoothly or at once, as the request asks. On creation the list jumps
 * without animation to the view model's CurrentIndex.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Ralmevik.Droid.Adapters;
using Ralmevik.Droid.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels;
using static Ralmevik.Core.Tools.Extensions.MvxViewModelExtensions;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.ViewModels;

namespace Ralmevik.Droid.Views.Base
{
    public abstract class BaseSwipeRecyclerViewFragment<TViewModel> : BaseRecyclerViewFragment<TViewModel>

        where TViewModel : BaseSwipeListViewModel
    {
        protected LinearLayout indicatorContainer;
        IMvxInteraction<PagingInteraction> _switchIndexAnimatedInteraction;

        /// <summary>
        /// The layout is fixed here, so the base choice between the plain and refreshable layouts
        /// does not apply.
        /// </summary>
        protected override int FragmentId => Resource.Layout.FragmentSwipeRecyclerView;


        protected override RecyclerView.LayoutManager GetLayoutManager()
        {
            return new HorizontalLinearLayoutManager(Context);
        }

        public IMvxInteraction<PagingInteraction> SwitchIndexAnimatedInteraction
        {
            get => _switchIndexAnimatedInteraction;
            set
            {
                if (_switchIndexAnimatedInteraction != null)
                    _switchIndexAnimatedInteraction.Requested -= SwitchTabAnimatedInteractionRequested;
            
                _switchIndexAnimatedInteraction = value;
                _switchIndexAnimatedInteraction.Requested += SwitchTabAnimatedInteractionRequested;
            }
        }


        #region Lifecycle
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            this.CreateBinding().For(v => v.SwitchIndexAnimatedInteraction).To<BaseSwipeListViewModel>(vm => vm.SwitchIndexInteraction).Apply();

            // This runs after base.OnCreateView, which has already attached the adapter and layout
            // manager the scroll needs. Without animation, the page appears already in place.
            JumpToPage(ViewModel.CurrentIndex, false);

            return view;
        }

        void SwitchTabAnimatedInteractionRequested(object sender, MvxValueEventArgs<PagingInteraction> e)
        {
            PagingInteraction pagingInteractionDelegate = e.Value;
            JumpToPage(pagingInteractionDelegate.DestinationIndex, pagingInteractionDelegate.Animated);
        }
        void JumpToPage(int index, bool animated)
        {
            // SmoothScrollToPosition animates through the pages in between, while ScrollToPosition
            // jumps straight to the target.
            if (animated)
                recyclerView.SmoothScrollToPosition(index);
            else
                recyclerView.ScrollToPosition(index);
        }

        #endregion Lifecycle
    }
}
