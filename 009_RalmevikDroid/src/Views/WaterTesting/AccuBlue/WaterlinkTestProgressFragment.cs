/*
 * Shows Waterlink test progress in the modal host and adds the fragment to the back stack. The
 * hardware Back press goes to the view model's BackCommand instead of the default handling.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.WaterTesting.AccuBlue;
using Ralmevik.Droid.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Ralmevik.Droid.Views.WaterTesting.AccuBlue
{
    [Register("WaterlinkTestProgressFragment")]
    [MvxFragmentPresentation(FragmentContentId = Resource.Id.content_frame, 
                             ActivityHostViewModelType = typeof(Droid.ViewModels.ModalViewModel),
                             AddToBackStack = true)]
    public class WaterlinkTestProgressFragment : BaseFragment<WaterlinkTestProgressViewModel>
    {
        public override bool UpdatesBackButton => true;

        public override void OnResume()
        {
            // The as-cast leaves other host activities untouched. Under ModalActivity, the up
            // indicator is updated with false on every resume.
            base.OnResume();
            (MvxActivity as ModalActivity)?.UpdateUpIndicator(false);
        }

        public override bool OnBackPressed()
        {
            ((WaterlinkTestProgressViewModel)ViewModel).BackCommand.Execute();
            // Returns true in every case once BackCommand has been executed.
            return true;
        }

        protected override int FragmentId => Resource.Layout.fragment_waterlink_test_progress;
    }
}
