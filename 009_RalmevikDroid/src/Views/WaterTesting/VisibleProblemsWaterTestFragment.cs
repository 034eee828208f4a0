/*
 * Presents the visible-problems step of a water test in content_frame of the modal host, added to
 * the back stack, using the shared list-with-anchor layout.
 */
using Android.Runtime;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.Droid.Adapters;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.Views.Base;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Ralmevik.Droid.Views.WaterTesting
{
    [Register("VisibleProblemsWaterTestFragment")]
    [MvxFragmentPresentation(FragmentContentId = Resource.Id.content_frame, 
                             ActivityHostViewModelType = typeof(Droid.ViewModels.ModalViewModel),
                             AddToBackStack = true)]
    public class VisibleProblemsWaterTestFragment : BaseRecyclerViewFragment<VisibleProblemsWaterTestViewModel>
    {
        /// <summary>
        /// Uses the same layout as the other shared list screens.
        /// </summary>
        protected override int FragmentId => Resource.Layout.fragment_list_with_anchor;

        /// <summary>
        /// Swaps in WaterTestInputRecyclerViewAdapter and passes it this fragment's BindingContext,
        /// the same pattern the paged list screens follow with PagedAdapter.
        /// </summary>
        protected override IMvxRecyclerAdapter GetRecyclerViewAdapter() => new WaterTestInputRecyclerViewAdapter(BindingContext);
    }
}
