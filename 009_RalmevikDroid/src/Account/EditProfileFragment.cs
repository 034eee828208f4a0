/*
 * Shows the edit-profile view model in the modal activity's content frame. It gives the base list
 * EditAccountRecyclerViewAdapter, so text input rows gain a one-pixel separator line.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Droid.Adapters;
using Ralmevik.Droid.Views.Base;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Ralmevik.Droid.ViewModels;
using MvvmCross;

namespace Ralmevik.Droid.Account
{
    [Register(nameof(EditProfileFragment))]
    [MvxFragmentPresentation(
        ActivityHostViewModelType = typeof(ModalViewModel),
        FragmentContentId = Resource.Id.content_frame
    )]
    public class EditProfileFragment : BaseRecyclerViewFragment<EditProfileViewModel>
    {
        /// <summary>
        /// The adapter is built with this fragment's BindingContext, which its constructor passes
        /// on to the polymorphic base adapter.
        /// </summary>
        protected override IMvxRecyclerAdapter GetRecyclerViewAdapter() =>
            new EditAccountRecyclerViewAdapter(BindingContext);

        /// <summary>
        /// Shares the pool profile creation layout with both water-testing pool profile screens.
        /// </summary>
        protected override int FragmentId => Resource.Layout.fragment_water_test_create_pool_profile;
    }
}
