using Android.Runtime;
using Ralmevik.Core.ViewModels.StoreLocator;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Ralmevik.Droid.Views.StoreLocator
{
    /// <summary>
    /// SelectMyStore fragment that goes to the ModalActivity
    /// </summary>
    [Register("SelectMyStoreLocatorFragment")]
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(ViewModels.ModalViewModel),
        FragmentContentId = Resource.Id.content_frame, AddToBackStack = true)]
    public class SelectMyStoreLocatorFragment : BaseMappedStoreLocatorFragment<SelectMyStoreLocatorViewModel>
    {
    }
}
