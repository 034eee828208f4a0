/*
 * Presents the manage-my-account form under the perks tab, inside mainFragmentFrameLayout of
 * PerksTabFragment. The fragment is added to the back stack, so Back pops it off to return to the
 * previous fragment.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Ralmevik.Droid.Views.Account
{
    [Register("ManageMyAccountFragment")]
    [MvxFragmentPresentation(FragmentHostViewType = typeof(PerksTabFragment),
                             FragmentContentId = Resource.Id.mainFragmentFrameLayout,
                             AddToBackStack = true)]
    public class ManageMyAccountFragment : BaseRecyclerViewFragment<ManageMyAccountViewModel>
    {
        /// <summary>
        /// Uses the shared form-style layout.
        /// </summary>
        protected override int FragmentId => Resource.Layout.fragment_form_list;
    }
}
