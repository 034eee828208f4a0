/*
 * Runs a product search screen in the modal host, without adding it to the back stack, and hides
 * the toolbar in favour of its own back and clear buttons. Each text change is capped at 50
 * characters, toggles the clear button and is pushed to the view model's text observer. The
 * keyboard's editor action runs the search command with the field's text and hides the keyboard.
 * The field takes focus on creation, and the keyboard is shown shortly after each resume.
 */
using Android.Animation;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Cheeseknife;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.Droid.Adapters;
using Ralmevik.Droid.ViewModels;
using Ralmevik.Droid.Views.Base;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System;
using View = Android.Views.View;

namespace Ralmevik.Droid.Views.Shop
{
    [Register(nameof(ProductSearchFragment))]
    [MvxFragmentPresentation(typeof(ModalViewModel), Resource.Id.content_frame, false)]
    public class ProductSearchFragment : BaseRecyclerViewFragment<ProductSearchViewModel>, TextView.IOnEditorActionListener
    {
        [InjectView(Resource.Id.search_field)]
        EditText _searchField;

        [InjectView(Resource.Id.search_button)]
        ImageView _clearButton;

        [InjectView(Resource.Id.back_btn)]
        ImageView _backButton;
        protected override bool DoesSetOptionsMenu => true;

        /// <summary>
        /// Draws a vertical divider between search results.
        /// </summary>
        protected override DividerItemDecoration DividerDecoration => new DividerItemDecoration(Context, (int)Orientation.Vertical);

        protected override int FragmentId => Resource.Layout.product_search_fragment;

        public ProductSearchFragment() : base() { }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            _searchField.SetOnEditorActionListener(this);
            _searchField.RequestFocus();
            // The clear button starts hidden; HandleTextChanged shows it whenever the field holds
            // text.
            _clearButton.Visibility = ViewStates.Gone;
            _clearButton.Click += HandleClearButtonClicked;
            _backButton.Click += HandleBackButtonClicked;
            _searchField.TextChanged += HandleTextChanged;

            MvxActivity.ToggleToolbarVisbility(false);

            return view;
        }
        public override async void OnResume()
        {
            base.OnResume();
            // The 100 ms wait runs after base.OnResume has returned, since the method is async
            // void, so resuming is not held up before the keyboard is shown.
            await System.Threading.Tasks.Task.Delay(100);
            ShowKeyboard(_searchField);
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _clearButton.Click -= HandleClearButtonClicked;
            _backButton.Click -= HandleBackButtonClicked;
            _searchField.SetOnEditorActionListener(null);
            _searchField.OnFocusChangeListener = null;
        }

        public bool OnEditorAction(TextView v, [GeneratedEnum] Android.Views.InputMethods.ImeAction actionId, KeyEvent e)
        {
            // Any editor action runs the search with the current text, whatever its action id.
            ViewModel.SearchButtonCommand.Execute(v.Text);
            HideKeyboard();
            return true;
        }

        void HandleTextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            string text = e.Text.ToString();

            // Longer text is cut to 50 characters and written back, which raises TextChanged again
            // with nothing left to trim; pasting 60 characters keeps the first 50, and the
            // observer receives that trimmed text twice.
            if (text.Length > 50)
            {
                text = text.Substring(0, 50);
                _searchField.Text = text;
            }

            // Visibility is read from the field itself rather than from the event text.
            _clearButton.Visibility = _searchField.Text.Length > 0 ? ViewStates.Visible : ViewStates.Gone;
            ViewModel.TextChangedObserver.OnNext(text);
        }

        void HandleBackButtonClicked(object sender, EventArgs e)
        {
            HideKeyboard();
            ViewModel.CloseCommand.Execute();
        }

        /// <summary>
        /// Clearing raises TextChanged, which hides the button and sends the empty text to the view
        /// model.
        /// </summary>
        void HandleClearButtonClicked(object sender, EventArgs e) => _searchField.Text = string.Empty;
    }
}
