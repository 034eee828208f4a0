/*
 * Declares the My Pool tab as a root tab fragment with its own title and its selected and
 * unselected icons. It reuses the base class's expandable list for its view model and exposes the
 * hosting activity through ITabFragment.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.Droid.Presenter;
using Ralmevik.Droid.Views.Base;
using MvvmCross;
using MvvmCross.DroidX.RecyclerView;

namespace Ralmevik.Droid.Views
{
    [Register(nameof(MyPoolTabFragment)), MvxTabLayoutRootFragment(Title = "My Pool", SelectedStateIconDrawable = Resource.Drawable.my_pool_selected, UnselectedStateIconDrawable = Resource.Drawable.my_pool_unselected)]
    public class MyPoolTabFragment : BaseExpansionListFragment<MyPoolTabViewModel>, Interfaces.ITabFragment
    {
        protected override int FragmentId => Resource.Layout.fragment_my_pool_tab;

        AndroidX.Fragment.App.FragmentActivity Interfaces.ITabFragment.Activity => Activity;
    }
}
