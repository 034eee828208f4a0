/*
 * Shows the environment list as a recycler view fragment. It is placed in the ModalContent area of
 * the PerksTabFragment host and added to the back stack, and all behavior comes from the base
 * class.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Ralmevik.Core.ViewModels.Debug;
using Ralmevik.Droid.Views;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Ralmevik.Droid.Contact
{
    [Register("EnvironmentListFragment")]
    [MvxFragmentPresentation(FragmentHostViewType = typeof(PerksTabFragment),
        FragmentContentId = Resource.Id.ModalContent,
        AddToBackStack = true
    )]
    public class EnvironmentListFragment : BaseRecyclerViewFragment<EnvironmentListViewModel>
    {

    }
}
