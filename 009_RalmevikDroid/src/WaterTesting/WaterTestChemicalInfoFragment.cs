/*
 * Declares the chemical info view for two hosts: HomeTabFragment's main content area and the modal
 * activity's content frame. Both placements add to the back stack, and layout and list come from
 * BaseRecyclerViewFragment.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.Droid.Views;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Ralmevik.Droid.ViewModels;

namespace Ralmevik.Droid.WaterTesting
{
    /// <summary>
    /// Each attribute names its own container id for its host.
    /// </summary>
    [Register(nameof(WaterTestChemicalInfoFragment))]
    [MvxFragmentPresentation(
        FragmentHostViewType = typeof(HomeTabFragment),
        FragmentContentId = Resource.Id.main_content,
        AddToBackStack = true
    )]
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(ModalViewModel),
        FragmentContentId = Resource.Id.content_frame,
        AddToBackStack = true
    )]
    public class WaterTestChemicalInfoFragment : BaseRecyclerViewFragment<WaterTestChemicalInfoViewModel>
    {
    }
}
