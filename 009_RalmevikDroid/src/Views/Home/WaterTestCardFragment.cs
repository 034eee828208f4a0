/*
 * Renders a water test card as a bound fragment whose view model is a WaterTestCardCellViewModel,
 * inflating the card cell layout itself.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;

using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using Ralmevik.Core.ViewModels.Cells;



namespace Ralmevik.Droid.Views.Home
{
    [Register("WaterTestCardFragment")]
    public class WaterTestCardFragment : MvxFragment<WaterTestCardCellViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base result is discarded. The view returned instead comes from BindingInflate,
            // which inflates cell_water_test_card with null as its parent and binds it to this
            // fragment's view model.
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.cell_water_test_card, null);

            return view;
        }
    }
}
