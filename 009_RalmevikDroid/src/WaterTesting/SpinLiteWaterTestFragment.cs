/*
 * Shows the SpinLite water test view model in the modal activity on the back stack and sends back
 * presses to CloseCommand. It uses WaterTestInputRecyclerViewAdapter, so quantitative input
 * sections get their nested flexbox lists.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Ralmevik.Droid.Adapters;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.Droid.Views.Base;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Ralmevik.Droid.ViewModels;

namespace Ralmevik.Droid.WaterTesting
{
    [Register(nameof(SpinLiteWaterTestFragment))]
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(ModalViewModel),
        FragmentContentId = Resource.Id.content_frame,
        AddToBackStack = true
    )]
    public class SpinLiteWaterTestFragment : BaseRecyclerViewFragment<SpinLiteWaterTestViewModel>
    {
        protected override IMvxRecyclerAdapter GetRecyclerViewAdapter() =>
            new WaterTestInputRecyclerViewAdapter(BindingContext);

        protected override int FragmentId => Resource.Layout.fragment_water_test_report_view;

        public override bool OnBackPressed()
        {
            // Back never pops the fragment itself; CloseCommand decides what follows, and
            // returning true reports the press as handled.
            ViewModel.CloseCommand.Execute();

            return true;
        }
    }
}
