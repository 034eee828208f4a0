/*
 * Shows barcode details as a swipeable recycler view fragment inside the modal host's
 * content_frame. It uses the fragment_barcode_detail layout and adds itself to the back stack.
 */
using Android.Runtime;
using Ralmevik.Droid.ViewModels;
using Ralmevik.Core.ViewModels.Rewards;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Ralmevik.Droid.Rewards
{
    [Register(nameof(BarcodeDetailFragment))]
    [MvxFragmentPresentation(typeof(ModalViewModel),
        Resource.Id.content_frame,
        addToBackStack: true
    )]
    public class BarcodeDetailFragment : BaseSwipeRecyclerViewFragment<BarcodeDetailViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_barcode_detail;
    }
}
