/*
 * Shows the water test summary in the modal activity with the shared report layout, on the back
 * stack, and routes back presses to the view model's CloseCommand.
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
    [Register(nameof(WaterTestSummaryFragment))]
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(ModalViewModel),
        FragmentContentId = Resource.Id.content_frame,
        AddToBackStack = true
    )]
    public class WaterTestSummaryFragment : BaseRecyclerViewFragment<WaterTestSummaryViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_water_test_report_view;

        public override bool OnBackPressed()
        {
            ViewModel.CloseCommand.Execute();

            // Returning true reports back as handled, so closing is left to CloseCommand.
            return true;
        }
    }
}
