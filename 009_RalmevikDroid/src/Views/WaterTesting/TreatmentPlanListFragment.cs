/*
 * Presents the treatment plan list in content_frame of the modal host, added to the back stack. It
 * is a plain BaseFragment with the fragment_treatment_plan_list layout, so this class sets up no
 * recycler adapter or dividers.
 */
using Android.Runtime;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Ralmevik.Droid.Views.WaterTesting
{
    [Register("TreatmentPlanListFragment")]
    [MvxFragmentPresentation(FragmentContentId = Resource.Id.content_frame, 
                             ActivityHostViewModelType = typeof(Droid.ViewModels.ModalViewModel),
                             AddToBackStack = true)]
    public class TreatmentPlanListFragment : BaseFragment<TreatmentPlanListViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_treatment_plan_list;
    }
}
