/*
 * Shows the water test input view model in the modal activity with its own input layout. It uses
 * the base list adapter rather than WaterTestInputRecyclerViewAdapter.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Droid.Views.Base;
using Ralmevik.Core.ViewModels.WaterTesting;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Ralmevik.Droid.ViewModels;

namespace Ralmevik.Droid.WaterTesting
{
    /// <summary>
    /// Kept off the back stack, so back does not undo the transaction that showed it.
    /// </summary>
    [Register(nameof(WaterTestInputFragment))]
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(ModalViewModel),
        FragmentContentId = Resource.Id.content_frame,
        AddToBackStack = false
    )]
    public class WaterTestInputFragment : BaseRecyclerViewFragment<WaterTestInputViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_water_test_input;
    }
}
