/*
 * Extends the entry cell into a picker that holds the option list, the chevron icon and the
 * selected index, while the base keeps the title, placeholder, validation and Value. Three
 * constructors chain down to the full one. Two factories build either a required picker with
 * validation or an optional one with a preset index. TextChanged keeps SelectedIndex in step with
 * Value whenever the value is one of the options.
 */
using Ralmevik.Core.Tools;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class DropDownCellViewModel : EntryCellViewModel
    {
        bool _isChevronVisible = true;
        public bool IsChevronVisible
        {
            get => _isChevronVisible;
            set => SetProperty(ref _isChevronVisible, value);
        }

        string _iconImageSource = "ic_chevrondown";
        public string IconImageSource
        {
            get => _iconImageSource;
            set => SetProperty(ref _iconImageSource, value);
        }

        MvxObservableCollection<string> _options;
        public MvxObservableCollection<string> Options
        {
            get => _options;
            set => SetProperty(ref _options, value);
        }

        bool _enabled = true;
        public bool Enabled
        {
            get => _enabled;
            set => SetProperty(ref _enabled, value);
        }

        int _selectedIndex;

        public int SelectedIndex
        {
            get => _selectedIndex;
            set => SetProperty(ref _selectedIndex, value);
        }

        /// <summary>
        /// Uses the localized Select text as the placeholder, with an empty regex and an empty
        /// error message.
        /// </summary>
        public DropDownCellViewModel(string title, IEnumerable<string> options, string value = null) : this(title, Strings.Select, options, value)
        {
        }

        public DropDownCellViewModel(string title, string placeholderText, IEnumerable<string> options, string value = null) : this(title, placeholderText, 
            string.Empty, string.Empty, options, value)
        {
        }

        public DropDownCellViewModel(
            string title, 
            string placeholder, 
            string regex, 
            string errorMessage, 
            IEnumerable<string> options, 
            string value = null, 
            bool isRequired = false) : base(title, placeholder, regex, errorMessage, isRequired)
        {
            // A null or empty list leaves Options null, which hides the chevron below.
            if (options != null && options.Any())
                { Options = new MvxObservableCollection<string>(options); }

            Value = value;
            IsChevronVisible = Options?.Any() ?? false;

        }

        /// <summary>
        /// A value found among the options also selects its index, so listeners of SelectedIndex
        /// see the option the cell shows.
        /// </summary>
        public override void TextChanged()
        {
            base.TextChanged();
            // IndexOf gives -1 when Options is null or Value is not among the options. In that
            // case SelectedIndex keeps its previous value.
            var index = Options?.IndexOf(Value) ?? -1;
            if (index >= 0)
                SelectedIndex = index;
        }

        public static DropDownCellViewModel RequiredDropdown(string title, IEnumerable<string> options, string value = null)
        {
            // The regex rejects empty and whitespace-only values. The label is upper-cased, but
            // the error message uses the title as passed.
            return new DropDownCellViewModel(title.ToUpper(), Strings.Select, "^(?!\\s*$).+", title + " " + Strings.is_required, options, value, true);
        }

        public static DropDownCellViewModel OptionalDropdown(string title, IEnumerable<string> options, string value = null)
        {
            return new DropDownCellViewModel(title.ToUpper(), Strings.Select, options, value)
            {
                SelectedIndex = string.IsNullOrEmpty(value) ? 0 : options.ToList().IndexOf(value)
            };
        }
    }
}
