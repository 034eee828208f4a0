/*
 * Adds animated expand and collapse of single list rows to the recycler fragment. OnCreateView
 * binds the view model's ExpandCellAnimation interaction to this fragment. Each request is handled
 * on the UI thread: the arguments update their cell, only that row is rebound, and then the
 * supplied callback is called.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Ralmevik.Core.ViewModels;
using static Ralmevik.Core.Tools.Extensions.MvxViewModelExtensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Droid.Tools;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.ViewModels;

namespace Ralmevik.Droid.Views.Base
{
    public class BaseExpansionListFragment<TViewModel> : BaseRecyclerViewFragment<TViewModel>
        where TViewModel : BaseListViewModel

    {
        IMvxInteraction<ExpandCellArgs> _expandCellAnimation;

        public BaseExpansionListFragment() { }

        public IMvxInteraction<ExpandCellArgs> ExpandCellAnimation
        {
            get => _expandCellAnimation;
            set
            {
                if (_expandCellAnimation != null)
                    _expandCellAnimation.Requested -= ToggleWaterTestCell;
            
                _expandCellAnimation = value;
                _expandCellAnimation.Requested += ToggleWaterTestCell;
            }
        }

        #region Lifecycle


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // Change animations are turned off here, so NotifyItemChanged rebinds the row without
            // the default change animation.
            recyclerView.SetSupportsChangeAnimations(false);

            this.CreateBinding().For(p => p.ExpandCellAnimation).To<BaseExpansionListViewModel>(vm => vm.ExpandCellAnimation).Apply();

            return view;
        }

        void ToggleWaterTestCell(object sender, MvxValueEventArgs<ExpandCellArgs> vargs)
        {
            // If the fragment has no Activity, nothing in the block runs, including the callback.
            Activity?.RunOnUiThread(() =>
            {
                var args = vargs.Value;

                var callback = args.Callback;

                // The row is rebound only after UpdateCell has changed its data. The callback runs
                // last, after the adapter has been notified.
                args.UpdateCell();
                (recyclerView.Adapter as MvxRecyclerAdapter)?.NotifyItemChanged(args.Index);

                callback();
            });
        }
        #endregion
    }
}
