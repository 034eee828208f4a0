/*
 * Hosts the reset-password view model in the modal activity's content frame on the back stack,
 * taking layout and list handling entirely from BaseRecyclerViewFragment.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Ralmevik.Droid.ViewModels;

namespace Ralmevik.Droid.Account
{
    [Register(nameof(ResetPasswordFragment))]
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(ModalViewModel),
        FragmentContentId = Resource.Id.content_frame,
        AddToBackStack = true
    )]
    public class ResetPasswordFragment : BaseRecyclerViewFragment<ResetPasswordViewModel>
    {
    }
}
