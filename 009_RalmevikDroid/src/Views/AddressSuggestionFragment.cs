/*
 * Shows a modal address search screen whose text field drives the view model's search. Each text
 * change runs PerformSearchCommand with the field's current text. Each time the fragment resumes,
 * the field is focused and the keyboard is opened. The base fragment inflates the layout and sets
 * up the list, so the search field can only be looked up after base.OnCreateView has returned the
 * view.
 */
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.CustomViews;
using Ralmevik.Droid.ViewModels;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using static Android.Views.ViewGroup;

namespace Ralmevik.Droid.Views
{
    [Register(nameof(AddressSuggestionFragment)), MvxFragmentPresentationAttribute(typeof(ModalViewModel), Resource.Id.content_frame, true)]
    public class AddressSuggestionFragment : BaseRecyclerViewFragment<AddressSuggestionViewModel>
    {
        EditText _searchField;

        protected override int FragmentId => Resource.Layout.fragment_address_suggestion;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            _searchField = view.FindViewById<EditText>(Resource.Id.fragmentAddressSuggestion_searchText);
            // The handler is attached to the field of each newly created view, and _searchField is
            // replaced with that field every time.
            _searchField.TextChanged += _searchField_TextChanged;

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // The field is made focusable in touch mode first. The keyboard is shown only when
            // RequestFocus actually succeeds.
            _searchField.Focusable = true;
            _searchField.FocusableInTouchMode = true;

            if (_searchField.RequestFocus())
            {
                ShowKeyboard(_searchField);
            }
        }

        private void _searchField_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // Keystrokes are ignored while ViewModel is null. e.Text holds the whole text after
            // the change, not only the typed characters.
            ViewModel?.PerformSearchCommand.Execute(e.Text.ToString());
        }
    }
}
