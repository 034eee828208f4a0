/*
 * Lists payment methods under the perks tab with vertical dividers and without overriding the
 * adapter. After the base fragment has built the view, it binds the anchor area's visibility to
 * the view model's AnchorViewVisible flag.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Ralmevik.Core.Converters;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.Converters;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Ralmevik.Droid.Views.Account
{
    /// <summary>
    /// Placed in mainFragmentFrameLayout of PerksTabFragment and added to the back stack.
    /// </summary>
    [Register("PaymentMethodsFragment")]
    [MvxFragmentPresentation(FragmentHostViewType = typeof(PerksTabFragment),
                             FragmentContentId = Resource.Id.mainFragmentFrameLayout,
                             AddToBackStack = true)]
    public class PaymentMethodsFragment : BaseRecyclerViewFragment<PaymentMethodsViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_list_with_anchor;
        /// <summary>
        /// Each read constructs a new vertical divider for the current Context.
        /// </summary>
        protected override DividerItemDecoration DividerDecoration =>
            new DividerItemDecoration(Context, DividerItemDecoration.Vertical);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            var anchorView = view.FindViewById<FrameLayout>(Resource.Id.anchorLayout);

            // This runs after base.OnCreateView because anchorLayout is looked up in that inflated
            // view. The qualified converter name picks the Droid converter over any type of the
            // same name in the imported Core converters, and Apply below starts the binding.
            var bindingSet = this.CreateBinding(anchorView)
                                .For(p => p.Visibility)
                                .To<PaymentMethodsViewModel>(vm => vm.AnchorViewVisible)
                                .WithConversion<Droid.Converters.InvertedGoneVisibilityConverter>();

            bindingSet.Apply();

            return view;
        }
    }
}
