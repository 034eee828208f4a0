/*
 * Presents the water test account creation view model in the modal activity's content frame on the
 * back stack, with everything but the layout coming from BaseRecyclerViewFragment.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Ralmevik.Droid.ViewModels;

namespace Ralmevik.Droid.WaterTesting
{
    [Register(nameof(WaterTestCreateAccountFragment))]
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(ModalViewModel),
        FragmentContentId = Resource.Id.content_frame,
        AddToBackStack = true
    )]
    public class WaterTestCreateAccountFragment : BaseRecyclerViewFragment<WaterTestCreateAccountViewModel>
    {
        /// <summary>
        /// Uses the same report layout as the summary and SpinLite create-account screens.
        /// </summary>
        protected override int FragmentId => Resource.Layout.fragment_water_test_report_view;
    }
}
