/*
 * Presents the create-account view model in the modal activity's content frame, kept off the back
 * stack, with BaseRecyclerViewFragment supplying everything but the layout id.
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
    [Register(nameof(CreateAccountFragment))]
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(ModalViewModel),
        FragmentContentId = Resource.Id.content_frame,
        AddToBackStack = false
    )]
    public class CreateAccountFragment : BaseRecyclerViewFragment<CreateAccountViewModel>
    {
        /// <summary>
        /// Uses the same report layout as the water test create-account and summary screens.
        /// </summary>
        protected override int FragmentId => Resource.Layout.fragment_water_test_report_view;
    }
}
