/*
 * Perks tab root screen: a recycler-view list for PerksTabViewModel using the fragment_perks_tab
 * layout. TabManager reads this class's tab attribute for the "Perks Account" title and on/off
 * icons, and LegalAndTermsFragment names this class as its host.
 */
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.Interfaces;
using Ralmevik.Droid.Presenter;
using Ralmevik.Droid.Tools;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Converters;
using MvvmCross.IoC;
using MvvmCross.Navigation;

namespace Ralmevik.Droid.Views
{
    [Register("PerksTabFragment")]
    [MvxTabLayoutRootFragment(Title = "Perks Account", SelectedStateIconDrawable = Resource.Drawable.ic_tab_perks_on, UnselectedStateIconDrawable = Resource.Drawable.ic_tab_perks_off)]
    public class PerksTabFragment : BaseRecyclerViewFragment<PerksTabViewModel>, ITabFragment
    {

        protected override int FragmentId => Resource.Layout.fragment_perks_tab;

        FragmentActivity ITabFragment.Activity => Activity;
    }
}
