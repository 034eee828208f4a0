/*
 * Legal and terms list screen, shown in the contentFrame of the Perks tab fragment and added to
 * the back stack so Back returns to the page below. It shows the toolbar logo and exposes its
 * activity through ITabFragment.
 */
using Android.Runtime;
using Android.Views;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Droid.Interfaces;
using Ralmevik.Droid.Tools;
using Ralmevik.Droid.Views.Base;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;

namespace Ralmevik.Droid.Views
{
    [Register("LegalAndTermsFragment")]
    [MvxFragmentPresentation(
        FragmentHostViewType = typeof(PerksTabFragment),
        FragmentContentId = Resource.Id.contentFrame,
         AddToBackStack = true)]
    public class LegalAndTermsFragment : BaseRecyclerViewFragment<LegalAndTermsViewModel>, ITabFragment
    {
        public override bool HasToolbarLogo => true;

        FragmentActivity ITabFragment.Activity => Activity;
    }
}
