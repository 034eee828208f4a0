/*
 * Shows the SpinLite pool profile creation view model in the modal activity using the shared pool
 * profile layout, and sends the back button to the view model's CloseCommand.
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
    [Register(nameof(SpinLiteCreatePoolProfileFragment))]
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(ModalViewModel),
        FragmentContentId = Resource.Id.content_frame
    )]
    public class SpinLiteCreatePoolProfileFragment : BaseRecyclerViewFragment<SpinLiteCreatePoolProfileViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_water_test_create_pool_profile;

        public override bool OnBackPressed()
        {
            ViewModel.CloseCommand.Execute();

            // Returning true reports back as handled, leaving the close entirely to CloseCommand.
            return true;
        }
    }
}
