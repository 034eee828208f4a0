/*
 * Shows a dialog listing strings and passes the index of the tapped row to a callback. Create
 * fills in the items, the callback, the starting index and an optional title. OnCreateView builds
 * the list from Items and hides the title when none is given. OnDestroyView detaches the click
 * handler and drops the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;

namespace Ralmevik.Droid.Views
{
    public class PickerDialogFragment : DialogFragment
    {
        ListView _listView;
        TextView _titleLabel;

        Action<int> _itemSelected = delegate { };

        public List<string> Items { get; set; }
        public string Title { get; private set; }
        public int SelectedIndex { get; private set; } = 0;

        public static PickerDialogFragment Create(List<string> items, Action<int> onItemSelected, int defaultIndex = 0, string title = null)
        {
            return new PickerDialogFragment
            {
                Items = items,
                _itemSelected = onItemSelected,
                SelectedIndex = defaultIndex,
                Title = title
            };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.view_picker_dialog, container, false);

            _listView = view.FindViewById<ListView>(Resource.Id.pickerDialog_listView);
            // A null Items list produces an empty list instead of an exception. The adapter keeps
            // Items' order, so a row's position is its index in Items.
            _listView.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleListItem1, Items?.ToArray() ?? Array.Empty<string>());
            _listView.ItemClick += ListView_ItemClick;
            // Scrolls the list so the starting row is shown.
            _listView.SetSelection(SelectedIndex);

            _titleLabel = view.FindViewById<TextView>(Resource.Id.pickerDialog_title);
            // A null or empty Title hides the label with Gone, so it takes no space in the dialog.
            if (!string.IsNullOrEmpty(Title))
            {
                _titleLabel.Visibility = ViewStates.Visible;
                _titleLabel.Text = Title;
            }
            else
            {
                _titleLabel.Visibility = ViewStates.Gone;
            }

            return view;
        }

        public override void OnDestroyView()
        {
            _listView.ItemClick -= ListView_ItemClick;
            _itemSelected = null;

            base.OnDestroyView();
        }

        void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The tapped position is stored in SelectedIndex before the callback runs, so the
            // callback can read it from the fragment as well.
            SelectedIndex = e.Position;
            _itemSelected.Invoke(SelectedIndex);
        }
    }
}
