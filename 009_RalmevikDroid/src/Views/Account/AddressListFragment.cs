/*
 * Lists addresses under the perks tab, using a paged adapter and vertical dividers. Once the base
 * fragment has built the view, it binds the visibility of the anchor area to the view model's
 * AnchorViewVisible flag.
 */
using Android.Runtime;

using AndroidX.RecyclerView.Widget;

using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;

using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Droid.Views.Base;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Droid.Converters;
using Ralmevik.Droid.Services;
using Ralmevik.Droid.Adapters;

namespace Ralmevik.Droid.Views.Account
{
    /// <summary>
    /// Hosted inside mainFragmentFrameLayout of PerksTabFragment and added to the back stack.
    /// </summary>
    [Register("AddressListFragment")]
    [MvxFragmentPresentation(FragmentHostViewType = typeof(PerksTabFragment),
                             FragmentContentId = Resource.Id.mainFragmentFrameLayout,
                             AddToBackStack = true)]
    public class AddressListFragment : BaseRecyclerViewFragment<AddressListViewModel>
    {
        /// <summary>
        /// This is an expression-bodied property, so each read builds a new divider for the current
        /// Context.
        /// </summary>
        protected override DividerItemDecoration DividerDecoration =>
            new DividerItemDecoration(Context, DividerItemDecoration.Vertical);

        protected override int FragmentId => Resource.Layout.fragment_list_with_anchor;

        protected override IMvxRecyclerAdapter GetRecyclerViewAdapter() => new PagedAdapter(BindingContext);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            var anchorView = view.FindViewById<FrameLayout>(Resource.Id.anchorLayout);

            // The anchor lookup runs on the view returned by base.OnCreateView, so it needs that
            // inflated layout to contain anchorLayout. The converter turns the boolean flag into a
            // View visibility, and its mapping decides when the anchor shows.
            var bindingSet = this.CreateBinding(anchorView)
                                .For(p => p.Visibility)
                                .To<AddressListViewModel>(vm => vm.AnchorViewVisible)
                                .WithConversion<InvertedGoneVisibilityConverter>();

            bindingSet.Apply();

            return view;

        }
    }
}
