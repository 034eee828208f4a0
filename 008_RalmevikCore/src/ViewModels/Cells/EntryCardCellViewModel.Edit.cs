using System;

namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class EntryCardCellViewModel
    {
        /// <summary>The card number field of the new-card form; editChanged runs on each edit.</summary>
        public EntryCardCellViewModel(Action editChanged)
            : this(Tools.Strings.CardNumber, string.Empty, Regex.CreditCardRange, null)
        {
            PropertyChanged += (s, e) => { if (e.PropertyName == nameof(Value)) editChanged?.Invoke(); };
        }
    }

    public partial class EntrySecureCodeCellViewModel
    {
        /// <summary>The security code field of the new-card form; editChanged runs on each edit.</summary>
        public EntrySecureCodeCellViewModel(Action editChanged)
            : this(Common.Localizations.CHECKOUT_ORDERREVIEW_SECURECODE)
        {
            PropertyChanged += (s, e) => { if (e.PropertyName == nameof(Value)) editChanged?.Invoke(); };
        }
    }

    public partial class EntryDatePickerCellViewModel
    {
        /// <summary>The expiry field of the new-card form, showing the saved card's expiry ("MM-yyyy").</summary>
        public EntryDatePickerCellViewModel(Models.PaymentCardModel savedCard)
            : this(Tools.Strings.ExpirationDate, string.Empty, null)
        {
            if (DateTime.TryParseExact(savedCard?.expirationDate, "MM-yyyy", null,
                    System.Globalization.DateTimeStyles.None, out var expiry))
                SelectedDate = expiry;
        }
    }
}
