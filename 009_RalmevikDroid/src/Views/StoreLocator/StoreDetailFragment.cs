/*
 * Store detail screen in the modal host. It is not added to the back stack, it has pull-to-refresh
 * turned off, and a StoreDetailAdapter supplies its rows.
 */
using Android.Gms.Maps;
using Android.Runtime;
using Android.Widget;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.Droid.Adapters;
using Ralmevik.Droid.Views.Base;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Ralmevik.Droid.Views.StoreLocator
{
    [Register("StoreDetailFragment")]
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(ViewModels.ModalViewModel),
        FragmentContentId = Resource.Id.content_frame, 
        AddToBackStack = false)]
    public class StoreDetailFragment : BaseRecyclerViewFragment<StoreDetailViewModel>
    {
        /// <summary>
        /// Stays null until assigned. The null-conditional calls below make each forwarded map
        /// lifecycle call a no-op until then.
        /// </summary>
        internal MapView MapView;
        protected override IMvxRecyclerAdapter GetRecyclerViewAdapter()
        {
            return new StoreDetailAdapter(this.BindingContext, this);
        }
        protected override bool EnablePullToRefresh
        {
            get { return false; }
        }
        public override void OnPause()
        {
            // The map pauses before the fragment and resumes after it, matching the lifecycle
            // nesting.
            MapView?.OnPause();
            base.OnPause();
        }
        public override void OnResume()
        {
            base.OnResume();
            MapView?.OnResume();
        }
        public override void OnDestroy()
        {
            MapView?.OnDestroy();
            base.OnDestroy();
        }
    }
}
