/*
 * Shows the quantity options as a cancelable dialog fragment in the shop tab's container, built by
 * hand instead of through the shared recycler base. OnCreateView inflates the layout with bindings
 * and injects the recycler view. It then gives the recycler a divider, a polymorphic adapter that
 * uses the item template selector, and a vertical linear layout.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Cheeseknife;
using Google.Android.Material.BottomSheet;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.Droid.Adapters;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;

namespace Ralmevik.Droid.Views.Shop
{
    [MvxDialogFragmentPresentation(FragmentHostViewType = typeof(ShopTabFragment), FragmentContentId = Resource.Id.frag_container, AddToBackStack = true, Cancelable = true)]
    public class QuantityFragment : MvxDialogFragment<QuantityViewModel>
    {
        MvvmCross.DroidX.RecyclerView.IMvxRecyclerAdapter GetRecyclerViewAdapter() => new PolymorphicRecyclerViewAdapter(BindingContext);

        [InjectView(Resource.Id.recycler_view)]
        VerticalRecyclerView _recyclerView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The binding context must exist before BindingInflate, so the inflated views bind to
            // this dialog's view model.
            this.EnsureBindingContextIsSet();

            var view = this.BindingInflate(Resource.Layout.quantity_fragment, null);
            // Injection fills _recyclerView from the inflated view and must run before the
            // recycler is configured below.
            Cheeseknife.Inject(this, view);
            
            _recyclerView.DividerItemDecoration = new DividerItemDecoration(Context, (int)Orientation.Vertical);
            var mAdapter = GetRecyclerViewAdapter();
            mAdapter.ItemTemplateSelector = new ItemTemplateSelector();
            _recyclerView.Adapter = mAdapter;
            _recyclerView.SetLayoutManager(new LinearLayoutManager(Context, (int)Orientation.Vertical, false));

            return view;
        }
    }
}
