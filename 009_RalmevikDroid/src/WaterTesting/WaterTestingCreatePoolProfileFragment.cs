/*
 * Shows the water-testing pool profile creation view model in the modal activity on the back
 * stack, using the same layout as the edit-profile screen. Back presses are sent to CloseCommand.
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
    [Register(nameof(WaterTestingCreatePoolProfileFragment))]
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(ModalViewModel),
        FragmentContentId = Resource.Id.content_frame,
		AddToBackStack = true
	)]
    public class WaterTestingCreatePoolProfileFragment : BaseRecyclerViewFragment<WaterTestingCreatePoolProfileViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_water_test_create_pool_profile;

        public override bool OnBackPressed()
        {
            // Back is handled by the view model's close command alone, and returning true reports
            // the press as consumed.
            ViewModel.CloseCommand.Execute();

            return true;
        }
    }
}
