/*
 * Presents the pool volume calculator modally, taking all list behaviour and layout from the base
 * recycler view fragment.
 */
using Android.Runtime;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.Droid.ViewModels;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Ralmevik.Droid.Views
{
    [Register(nameof(PoolVolumeCalculatorFragment)), MvxFragmentPresentationAttribute(typeof(ModalViewModel), Resource.Id.content_frame, true)]
    public class PoolVolumeCalculatorFragment : BaseRecyclerViewFragment<PoolVolumeCalculatorViewModel>
    {
    }
}
