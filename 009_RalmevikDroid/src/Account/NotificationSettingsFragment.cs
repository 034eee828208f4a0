using Android.OS;
using Android.Runtime;
using Android.Views;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Ralmevik.Droid.ViewModels;

namespace Ralmevik.Droid.Account
{
    /// <summary>
    /// Notification settings screen in the modal activity with its own layout; on the back stack,
    /// so back returns to the screen that opened it.
    /// </summary>
    [Register(nameof(NotificationSettingsFragment))]
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(ModalViewModel),
        FragmentContentId = Resource.Id.content_frame,
        AddToBackStack = true
    )]
    public class NotificationSettingsFragment : BaseRecyclerViewFragment<NotificationSettingsViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_notification_settings;
    }
}
