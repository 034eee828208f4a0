/*
 * Presents the SpinLite water test login in content_frame of the modal host, added to the back
 * stack. The class adds no overrides, so the layout, adapter and dividers all come from
 * BaseRecyclerViewFragment.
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
    [Register("SpinLiteWaterTestLoginFragment")]
    [MvxFragmentPresentation(FragmentContentId = Resource.Id.content_frame, 
                             ActivityHostViewModelType = typeof(Droid.ViewModels.ModalViewModel),
                             AddToBackStack = true)]
    public class SpinLiteWaterTestLoginFragment : BaseRecyclerViewFragment<SpinLiteWaterTestLoginViewModel>
    {
    }
}
