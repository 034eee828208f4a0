/*
 * Shows the water test history in content_frame of the modal host as a plain BaseFragment with the
 * fragment_water_test_history_list layout; AddToBackStack is left at the attribute's default.
 */
using Android.Runtime;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Ralmevik.Droid.Views.WaterTesting
{
    [Register("WaterTestHistoryListFragment")]
    [MvxFragmentPresentation(FragmentContentId = Resource.Id.content_frame, ActivityHostViewModelType = typeof(Droid.ViewModels.ModalViewModel))]
    public class WaterTestHistoryListFragment : BaseFragment<WaterTestHistoryListViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_water_test_history_list;
    }
}
