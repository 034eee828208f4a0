using System;
using System.Linq;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// The values of the new-card form, checked before the card is passed on.
    /// </summary>
    public class NewPaymentCell
    {
        public string CardExpDate { get; set; }
        public string CardNumber { get; set; }
        public string SecureCode { get; set; }
        public bool IsBillingAddressChecked { get; set; }

        /// <summary>
        /// Item1: the card may be used; Item2: the failing field (1 card number, 2 expiry,
        /// 3 security code), 0 when none fails.
        /// </summary>
        public Tuple<bool, int> CheckIsNewCardNumberValid()
        {
            var digits = (CardNumber ?? string.Empty).Replace(" ", string.Empty);
            if (digits.Length < 13 || digits.Length > 16 || !digits.All(char.IsDigit))
                return Tuple.Create(false, 1);
            if (!DateTime.TryParse(CardExpDate, out var expiry)
                || new DateTime(expiry.Year, expiry.Month, 1).AddMonths(1) <= DateTime.Today)
                return Tuple.Create(false, 2);
            var code = SecureCode ?? string.Empty;
            if (code.Length < 3 || code.Length > 4 || !code.All(char.IsDigit))
                return Tuple.Create(false, 3);
            return Tuple.Create(true, 0);
        }
    }

    /// <summary>The offer to save the new card to the account (and its rewards note).</summary>
    public class SaveCardOptionCellViewModel : BaseCellViewModel
    {
        private bool _saveInpocketChecked;
        public bool SaveInpocketChecked
        {
            get => _saveInpocketChecked;
            set => SetProperty(ref _saveInpocketChecked, value);
        }

        private bool _hideRewards;
        public bool HideRewards
        {
            get => _hideRewards;
            set => SetProperty(ref _hideRewards, value);
        }
    }
}
