/*
 * Presents LoginViewModel as a recycler-view fragment with the fragment_login layout, in the
 * ModalViewModel activity's content_frame on the back stack, and exposes it through ITabFragment.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using AndroidX.Fragment.App;
using Ralmevik.Core.ViewModels;
using Ralmevik.Droid.ViewModels;
using Ralmevik.Droid.Views.Base;
using Ralmevik.Droid.Interfaces;

namespace Ralmevik.Droid.Views
{
    [MvxFragmentPresentation(FragmentContentId = Resource.Id.content_frame, ActivityHostViewModelType = typeof(ModalViewModel), AddToBackStack = true)]
    [Register(nameof(LoginFragment))]
    public class LoginFragment : BaseRecyclerViewFragment<LoginViewModel>, ITabFragment
    {
        protected override int FragmentId => Resource.Layout.fragment_login;

        /// <summary>
        /// Back closes the view model directly through Close rather than through a command.
        /// </summary>
        public override bool OnBackPressed() {
            ViewModel.Close();
            return true;
        }

        /// <summary>
        /// This explicit interface member returns the fragment's own Activity, which is null while
        /// the fragment is detached.
        /// </summary>
        FragmentActivity ITabFragment.Activity => Activity;
    }
}
