/*
 * Base for store-locator screens that share a search field and location and back-button state.
 * OnCreateView hooks the field's IME actions to this fragment and builds one binding set.
 * Subclasses add their bindings to it through the virtual ApplyBindings before the set is applied.
 * A Search action on the keyboard runs the view model's FindStoresCommand with the field's text.
 * The GoogleMap field is left for subclasses to assign, and it stays null on screens without a
 * map.
 */
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using Android.Gms.Maps;
using Android.OS;
using Ralmevik.Droid.Adapters;
using MvvmCross.DroidX.RecyclerView;

namespace Ralmevik.Droid.Views.StoreLocator
{
    public abstract class BaseStoreLocatorFragment<TViewModel> : BaseRecyclerViewFragment<TViewModel>, TextView.IOnEditorActionListener
        where TViewModel : BaseStoreLocatorListViewModel
    {
        protected GoogleMap GoogleMap;
        private bool _isLocationEnabled;
        private bool _showsBackButton;

        protected abstract override int FragmentId { get; }

        [InjectView(Resource.Id.SearchField)]
        protected EditText SearchField { get; set; }
        public bool IsLocationEnabled
        {
            get => _isLocationEnabled;
            // Only a true value is pushed to the map, and only if one already exists. A false
            // value never turns off my-location on the map.
            set
            {
                _isLocationEnabled = value;
                if (value)
                {
                    EnableGoogleMapMyLocationEnabled();
                }
            }
        }

        public bool ShowsBackButton
        {
            get { return _showsBackButton; }
            // Setting true invalidates the options menu; OnCreateOptionsMenu then skips adding the
            // base menu.
            set
            {
                _showsBackButton = value;
                UpdateNavBar();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View container_view = base.OnCreateView(inflater, container, savedInstanceState);
            SearchField.SetOnEditorActionListener(this);
            ApplyBindings();
            return container_view;
        }

        private void ApplyBindings()
        {
            // The set is applied once, after every override of ApplyBindings has added its
            // bindings, and it is disposed afterwards.
            using (var set = this.CreateBindingSet<BaseRecyclerViewFragment<TViewModel>, TViewModel>())
            {
                ApplyBindings(set);
                set.Apply();
            }
        }

        protected virtual void ApplyBindings(MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<BaseRecyclerViewFragment<TViewModel>, TViewModel> set)
        {
            set.Bind(this).For(p => p.IsLocationEnabled).To(vm => vm.IsLocationEnabled);
        }

        public override void OnDestroyView()
        {
            this.ClearAllBindings();
            base.OnDestroyView();
        }

        void EnableGoogleMapMyLocationEnabled()
        {
            if (GoogleMap != null)
            {
                GoogleMap.MyLocationEnabled = true;
            }
        }

        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            // Returns true only for the Search action, which marks it as handled; every other
            // action goes on to the default handling.
            if(actionId == ImeAction.Search)
            {
                OnSearchActionSelected(v.Text);
                return true;
            }

            return false;
        }

        protected virtual void OnSearchActionSelected(string text)
        {
            var model = ViewModel;
            if (model == null)
            {
                return;
            }
            
            model?.FindStoresCommand.Execute(text);
        }

        private void UpdateNavBar()
        {
            if (!ShowsBackButton)
                return;

            Activity.InvalidateOptionsMenu();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            if (ShowsBackButton)
                return;
            
            base.OnCreateOptionsMenu(menu, inflater);
        }
    }
}
