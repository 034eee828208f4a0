/*
 * Presents the assistant settings list in content_frame of the modal host activity, off the back
 * stack, overriding FragmentId with the fragment_assistant_settings layout.
 */
using Android.Runtime;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Ralmevik.Droid.Views.Account
{
    [Register("AssistantSettingsFragment")]
    [MvxFragmentPresentation(ActivityHostViewModelType = typeof(Droid.ViewModels.ModalViewModel),
                             FragmentContentId = Resource.Id.content_frame,
                             AddToBackStack = false)]
    public class AssistantSettingsFragment : BaseRecyclerViewFragment<AssistantSettingsViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_assistant_settings;
    }
}
