/*
 * Base for a header cell with a title and a list of child cells. Title colour, title style and
 * alignment are fixed getters, while TextStyleEnum is settable and TextSize is derived from it on
 * each read. ListItemsCount is a separate value, started at zero, that this class does not keep in
 * step with ListItems.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Cells
{
    public abstract class BaseHeaderTextWithFeatureListViewModel : BaseCellViewModel
    {
        // Bindable Properties
        private string _title;
        private bool _isTextVisible;
        private ObservableCollection<BaseCellViewModel> _listItems;
        private TextStyleEnum _textStyleEnum;
        private int _listItemsCount;

        public string Title { get => _title; set => RaiseAndSetIfChanged(ref _title, value); }

        public bool IsTextVisible { get => _isTextVisible; set => RaiseAndSetIfChanged(ref _isTextVisible, value); }

        public ObservableCollection<BaseCellViewModel> ListItems { get => _listItems; set => RaiseAndSetIfChanged(ref _listItems, value); }
        public Color TitleColor
        {
            get => GetColorForSelectedKey(ColorNames.Color_Content_Secondary);
        }

        public TextStyleEnum TitleTextStyleEnum
        {
            get => TextStyleEnum.Subtitle1Bold;
        }

        public TextAlignment TextAlignment
        {
            get => TextAlignment.Left;
        }

        public TextStyleEnum TextStyleEnum { get => _textStyleEnum; set => RaiseAndSetIfChanged(ref _textStyleEnum, value); }
        /// <summary>
        /// Computed from the field on every read. Setting TextStyleEnum raises a change for that
        /// property only, so a view bound just to TextSize is not told. A fractional size is
        /// rounded to the nearest integer.
        /// </summary>
        public int TextSize { get => Convert.ToInt32(_textStyleEnum.ToTextSize()); }

        public int ListItemsCount { get => _listItemsCount; set => RaiseAndSetIfChanged(ref _listItemsCount, value); }

        /// <summary>Whether a tap on the row itself selects it.</summary>
        public bool IsSelectable { get; protected set; }

        /// <summary>
        /// Stored for subclasses to resolve services from.
        /// </summary>
        protected IAggregatedServices _aggregatesServices;

        /// <summary>The app colour a theme key names; secondary content is the body text grey.</summary>
        private static Color GetColorForSelectedKey(string key)
            => key == ColorNames.Color_Content_Secondary ? Colors.GreyishBrown : Colors.Black;

        /// <summary>
        /// Rows start unselectable and with a count of zero; subclasses change both as they need.
        /// </summary>
        public BaseHeaderTextWithFeatureListViewModel(IAggregatedServices aggregatedServices)
        {
            _aggregatesServices = aggregatedServices;

            IsSelectable = false;

            ListItemsCount = 0;
        }
    }
}
