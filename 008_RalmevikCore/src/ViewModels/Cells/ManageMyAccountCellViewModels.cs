using System;
using System.Threading.Tasks;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// Tappable row of the account hub: a title with a right chevron. It is an icon card without a
    /// leading icon, so it shows with the icon card's view.
    /// </summary>
    public class TextRightArrowCellViewModel : IconCardCellViewModel
    {
        public TextRightArrowCellViewModel(string titleText, Func<Task> onCellSelected)
            : base(titleText, null, "ic_chevronright", onCellSelected)
        {
        }
    }

    /// <summary>
    /// Centred text action row (sign out): a text-style centred button.
    /// </summary>
    public class TextCenterCellViewModel : CenterButtonCellViewModel
    {
        public TextCenterCellViewModel(string title, Func<object, Task> onTapped)
            : base(title, new MvxAsyncCommand(() => onTapped(null)), ButtonStyle.Text)
        {
        }
    }

    /// <summary>
    /// A line of text above a button, as in the find-a-store prompt.
    /// </summary>
    public class LabelButtonCellViewModel : ButtonCellViewModel
    {
        private string _labelText;

        public LabelButtonCellViewModel(string labelText, string buttonTitle, Func<Task> onTapped)
            : base(buttonTitle, new MvxAsyncCommand(onTapped), ButtonStyle.Secondary)
        {
            _labelText = labelText;
        }

        public string LabelText
        {
            get => _labelText;
            set => SetProperty(ref _labelText, value);
        }
    }

    /// <summary>
    /// Header of the customer's store: name, street, city line, phone and, when asked for, the
    /// distance. The flags say which of the optional parts show. A store cell, so the store
    /// cells show it.
    /// </summary>
    public class StoreDetailHeaderCellViewModel : StoreLocator.BaseStoreCellViewModel
    {
        public StoreDetailHeaderCellViewModel(Store store, bool showDistance, bool isSelected, int index,
            string distanceText, string hoursText, bool showAddress, bool showHours, bool showPhone)
            : base(store, null)
        {
            Index = index;
            IsSelected = isSelected;
            Street = showAddress ? store?.GetFullStreet : null;
            CityStateZip = showAddress ? store?.GetCityStateZip : null;
            Phone = showPhone ? store?.Phone : null;
            Hours = showHours ? (string.IsNullOrEmpty(hoursText) ? store?.StoreHours : hoursText) : null;
            DistanceText = showDistance ? distanceText : null;
        }

        /// <summary>The card opens nothing itself; its own row below opens the store's details.</summary>
        public override Func<Task> OnCellSelected => null;
        public bool IsSelected { get; }
        public string Street { get; }
        public string CityStateZip { get; }
        public string Phone { get; }
        public string Hours { get; }
        public string DistanceText { get; }
    }
}
