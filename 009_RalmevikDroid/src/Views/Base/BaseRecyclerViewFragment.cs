/*
 * Base for list screens that show a view model's items in an MvxRecyclerView. OnCreateView
 * inflates the layout chosen by FragmentId and attaches the adapter from GetRecyclerViewAdapter
 * with a template selector. It also sets the layout manager from GetLayoutManager and adds a
 * keyboard-aware scroll listener, then binds ErrorIndex and ReloadRequest to the view model.
 * Subclasses steer it through the virtual members for pull to refresh, the divider, the adapter
 * and the layout manager. Reload requests rebind rows, and a non-negative error index scrolls the
 * list to that row.
 */
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Ralmevik.Droid.Adapters;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.Tools;
using Ralmevik.Core.Tools.Extensions;
using MvvmCross.Commands;
using MvvmCross.DroidX;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;
using Ralmevik.Core.ViewModels;
using static Ralmevik.Core.Tools.Extensions.MvxViewModelExtensions;
using Ralmevik.Core.Tools.Helpers;
using System.Reactive.Linq;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;

namespace Ralmevik.Droid.Views.Base
{
    public abstract class BaseRecyclerViewFragment<TViewModel> : BaseFragment<TViewModel>
        where TViewModel : BaseListViewModel
    {
        #region XML Bindings
        [InjectView(Resource.Id.rc)]
        protected MvxRecyclerView recyclerView;

        [InjectView(Resource.Id.rc_pull_to_refresh)]
        MvxSwipeRefreshLayout _ptrLayout { get; set; }
        #endregion

        #region Private Properties

        IMvxInteraction<ReloadRowsArgs> _reloadRequest;
        int _errorIndex;
        #endregion

        #region Virtual Methods

        protected virtual IMvxRecyclerAdapter GetRecyclerViewAdapter()
        {
            return new PolymorphicRecyclerViewAdapter((IMvxAndroidBindingContext)BindingContext);
        }

        protected virtual RecyclerView.LayoutManager GetLayoutManager()
        {
            return new KeyboardLinearLayoutManager(Context);
        }
        #endregion

        #region Properties

        public IMvxInteraction<ReloadRowsArgs> ReloadRequest
        {
            get => _reloadRequest;
            set
            {
                if (_reloadRequest != null)
                    _reloadRequest.Requested -= ReloadCells;
            
                _reloadRequest = value;
                _reloadRequest.Requested += ReloadCells;
            }
        }

        protected virtual bool EnablePullToRefresh
        {
            get => false;
        }

        protected virtual IMvxCommand RefreshCommand { get; }

        protected virtual DividerItemDecoration DividerDecoration
        {
            get => null;
        }

        protected override int FragmentId
        {
            get => EnablePullToRefresh ? Resource.Layout.FragmentRecyclerViewRefreshable : Resource.Layout.FragmentRecyclerView;
        }

        /// <summary>
        /// Re-exposes the base view model typed as TViewModel, so subclasses reach list members
        /// without casting.
        /// </summary>
        public new TViewModel ViewModel
        {
            get => base.ViewModel;
            set => base.ViewModel = value;
        }

        public int ErrorIndex
        {
            get => _errorIndex;

            set
            {
                _errorIndex = value;
                // A negative value leaves the list where it is. Zero or above scrolls smoothly to
                // that position.
                if (_errorIndex >= 0)
                {
                    ScrollToErrorIndex();
                }
            }
        }
        #endregion

        #region Lifecycle
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            var adapter = GetRecyclerViewAdapter();

            // If the layout has no recyclerView, the adapter is built but never attached.
            if (recyclerView != null)
            {
                if (recyclerView is VerticalRecyclerView verticalRecyclerView)
                {
                    // The divider is applied only to a VerticalRecyclerView. Other recycler types
                    // ignore DividerDecoration.
                    if (DividerDecoration != null)
                        verticalRecyclerView.DividerItemDecoration = DividerDecoration;
                }

                adapter.ItemTemplateSelector = new ItemTemplateSelector();

                recyclerView.Adapter = adapter;
                recyclerView.SetLayoutManager(GetLayoutManager());
                recyclerView.AddOnScrollListener(new KeyboardHandlingScrollListener(view, Activity, adapter as MvxRecyclerAdapter));
            }

            if (EnablePullToRefresh && RefreshCommand != null)
            {
                _ptrLayout.RefreshCommand = RefreshCommand as System.Windows.Input.ICommand;
            }


            // These bindings are applied after the adapter and layout manager are set, so error
            // scrolling and reloads act on a list that is already wired.
            this.CreateBinding().For(s => s.ErrorIndex).To<BaseListViewModel>(vm => vm.ErrorIndex).Apply();
            this.CreateBinding().For(s => s.ReloadRequest).To<BaseListViewModel>(vm => vm.ReloadRequest).Apply();

            return view;
        }

        protected virtual void ReloadCells(object sender, MvxValueEventArgs<ReloadRowsArgs> e)
        {

            var rows = e.Value.Indexes;

            // A single index rebinds just that row; for example, [3] refreshes row 3. Any other
            // count, such as [1, 4], refreshes the whole list.
            if (rows.Length == 1)
            {
                ((MvxRecyclerAdapter)recyclerView.Adapter).NotifyItemChanged(rows[0]);
                return;

            }

            ((MvxRecyclerAdapter)recyclerView.Adapter).NotifyDataSetChanged();
        }

        void ScrollToErrorIndex()
        {
            recyclerView.SmoothScrollToPosition(ErrorIndex);
        }
        #endregion Lifecycle
    }
}
