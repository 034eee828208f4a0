/*
 * Builds a bound callout view for one store on a map by inflating a listing layout through an
 * MvvmCross binding context and giving it a store cell view model.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Views.Animations;
using AndroidX.AppCompat.Widget;
using Ralmevik.Core.Models;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.Droid.Interfaces;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Color;
using MvvmCross.Plugin.Color.Platforms.Android;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using static Android.Views.View;
using Android.Runtime;


namespace Ralmevik.Droid.CustomViews
{
    public class StoreCallout
    {
        MvxAndroidBindingContext _context;

        public readonly View View;

        public StoreCallout(Activity context, BaseStoreCellViewModel vm) 
        {
            _context = new MvxAndroidBindingContext(context, new MvvmCross.Platforms.Android.Views.MvxSimpleLayoutInflaterHolder(context.LayoutInflater));
            // Inflated with no parent, so the caller must attach View itself; the DataContext
            // assignment that follows makes the layout's bindings read from vm.
            View = _context.BindingInflate(Resource.Layout.map_view_store_listing, null);
            _context.DataContext = vm;
        }
    }
}
