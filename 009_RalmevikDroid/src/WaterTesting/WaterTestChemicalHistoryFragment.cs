/*
 * Shows the chemical history view model in a content frame with the HTML report layout, on the
 * back stack. Unlike the other screens here, it names no host view model and builds on
 * BaseFragment.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.Droid.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Ralmevik.Droid.ViewModels;
using Ralmevik.Droid.Views;


namespace Ralmevik.Droid.WaterTesting
{
    [Register(nameof(WaterTestChemicalHistoryFragment))]
    [MvxFragmentPresentation(
        FragmentContentId = Resource.Id.content_frame,
        AddToBackStack = true
    )]
    public class WaterTestChemicalHistoryFragment : BaseFragment<WaterTestChemicalHistoryViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_water_test_report_html_view;
    }
}
