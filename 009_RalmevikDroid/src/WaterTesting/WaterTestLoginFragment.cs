/*
 * Hosts the water test login view model in the modal activity's content frame on the back stack,
 * relying on BaseRecyclerViewFragment for its layout and list.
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
    [Register(nameof(WaterTestLoginFragment))]
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(ModalViewModel),
        FragmentContentId = Resource.Id.content_frame,
        AddToBackStack = true
    )]
    public class WaterTestLoginFragment : BaseRecyclerViewFragment<WaterTestLoginViewModel>
    {
    }
}
