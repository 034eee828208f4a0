/*
 * Declares the forgot-password view for two hosts: LoginFragment's main content area and the modal
 * activity's content frame. Both placements add to the back stack, and the class adds nothing to
 * BaseRecyclerViewFragment, so layout and list handling come from the base.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Ralmevik.Droid.ViewModels;
using Ralmevik.Droid.Views;

namespace Ralmevik.Droid.Account
{
    [Register(nameof(ForgotPasswordFragment))]
    [MvxFragmentPresentation(
        FragmentHostViewType = typeof(LoginFragment),
        FragmentContentId = Resource.Id.main_content,
        AddToBackStack = true
    )]
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(ModalViewModel),
        FragmentContentId = Resource.Id.content_frame,
        AddToBackStack = true
    )]
    public class ForgotPasswordFragment : BaseRecyclerViewFragment<ForgotPasswordViewModel>
    {
    }
}
