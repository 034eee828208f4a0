/*
 * Shows the AccuBlue onboarding screen in content_frame of the modal host. It uses the plain
 * BaseFragment with the fragment_acublue_onboarding layout rather than a recycler list.
 */
using Android.Runtime;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.WaterTesting.AccuBlue;
using Ralmevik.Droid.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Ralmevik.Droid.Views.WaterTesting.AccuBlue
{
    [Register("AccuBlueOnboardingFragment")]
    [MvxFragmentPresentation(FragmentContentId = Resource.Id.content_frame, ActivityHostViewModelType = typeof(Droid.ViewModels.ModalViewModel))]
    public class AccuBlueOnboardingFragment : BaseFragment<AccuBlueOnboardingViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_acublue_onboarding;
    }
}
