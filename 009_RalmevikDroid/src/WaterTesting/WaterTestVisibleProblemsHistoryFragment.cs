using Android.Runtime;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.Droid.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Ralmevik.Droid.WaterTesting
{
    /// <summary>
    /// The reported-problems history, shown like a chemical's history (WaterTestChemicalHistoryFragment)
    /// from the same HTML report layout; a view is found by its view model's own type.
    /// </summary>
    [Register(nameof(WaterTestVisibleProblemsHistoryFragment))]
    [MvxFragmentPresentation(
        FragmentContentId = Resource.Id.content_frame,
        AddToBackStack = true
    )]
    public class WaterTestVisibleProblemsHistoryFragment : BaseFragment<WaterTestVisibleProblemsHistoryViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_water_test_report_html_view;
    }
}
