/*
 * Turns one PerkTransaction into the label and value strings of a transaction detail row. The
 * constructor does all the work once. It picks the date and perks titles by whether the
 * transaction is a redemption, formats perks and points with their signs, and copies the date,
 * reference number, display type and total. Each property then just holds its string and raises
 * change notification through SetProperty. The command passed in is exposed unchanged as
 * ShowRewardInfoCommand.
 */
using System;

using MvvmCross.Commands;

using Ralmevik.DTO;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Extensions;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PerkTransactionDetailCellViewModel : BaseCellViewModel
    {
        private string _dateTitle;
        private string _poolPerksTitle;
        private string _pointsTitle;
        private string _dateValue;
        private string _orderNumberValue;
        private string _typeValue;
        private string _orderTotalValue;
        private string _perksValue;
        private string _pointsValue;

        /// <summary>
        /// Fixed labels with a trailing colon, read straight from Strings; unlike the titles set in
        /// the constructor, they do not change with the transaction.
        /// </summary>
        public string OrderNumber => $"{ Strings.OrderTransaction }:";
        public string Type => $"{ Strings.Type }:";
        public string OrderTotal => $"{ Strings.Total }:";

        public string DateTitle
        {
            get { return _dateTitle; }
            set { SetProperty(ref _dateTitle, value); }
        }

        public string PoolPerksTitle
        {
            get { return _poolPerksTitle; }
            set { SetProperty(ref _poolPerksTitle, value); }
        }

        public string PointsTitle
        {
            get { return _pointsTitle; }
            set { SetProperty(ref _pointsTitle, value); }
        }

        public string DateValue
        {
            get { return _dateValue; }
            set { SetProperty(ref _dateValue, value); }
        }

        public string OrderNumberValue
        {
            get { return _orderNumberValue; }
            set { SetProperty(ref _orderNumberValue, value); }
        }

        public string TypeValue
        {
            get { return _typeValue; }
            set { SetProperty(ref _typeValue, value); }
        }

        public string OrderTotalValue
        {
            get { return _orderTotalValue; }
            set { SetProperty(ref _orderTotalValue, value); }
        }

        public string PerksValue
        {
            get { return _perksValue; }
            set { SetProperty(ref _perksValue, value); }
        }

        public string PointsValue
        {
            get { return _pointsValue; }
            set { SetProperty(ref _pointsValue, value); }
        }

        public IMvxAsyncCommand ShowRewardInfoCommand { get; set; }

        /// <summary>
        /// transaction must be non-null, since it is dereferenced at once; showAlertCommand is
        /// stored as given, null included.
        /// </summary>
        public PerkTransactionDetailCellViewModel(PerkTransaction transaction, IMvxAsyncCommand showAlertCommand)
        {
            ShowRewardInfoCommand = showAlertCommand;

            // Only the Redemption type gets the redeemed titles; every other type, returns
            // included, falls to the earned ones.
            if (transaction.TransactionType == Ralmevik.DTO.Enums.PerkTransactionType.Redemption)
            {
                DateTitle = $"{ Strings.RedeemedDate }:";
                PoolPerksTitle = $"{ Strings.PerksRewardsRedeemed }:";
            }
            else
            {
                DateTitle = $"{ Strings.EarnedDate }:";
                PoolPerksTitle = $"{ Strings.PerksRewardsEarned }:";
            }

            // The sign comes from Perks itself, and Math.Abs strips it so the minus lands before
            // the dollar sign: -5 gives "-$5" and 5 gives "$5".
            if (transaction.Perks < 0)
            {
                PerksValue = string.Format("-${0}", Math.Abs(transaction.Perks));
            }
            else
            {
                PerksValue = string.Format("${0}", Math.Abs(transaction.Perks));
            }

            // Points take their sign from IsNegativeValueTransaction, not from the stored number:
            // a stored -120 shows as "-120" when that check is true and as "120" when it is false.
            // A missing value shows as "0".
            if (transaction.PointsValue != null)
            {
                if (transaction.IsNegativeValueTransaction())
                {
                    PointsValue = string.Format("-{0}", Math.Abs(transaction.PointsValue.Value));
                }
                else
                {
                    PointsValue = string.Format("{0}", Math.Abs(transaction.PointsValue.Value));
                }
            }
            else
            {
                PointsValue = "0";
            }

            // The points title is the same for every transaction type.
            PointsTitle = $"{ Strings.PerksPointsEarned }:";
            DateValue = transaction.Date.ToShortDateString();
            OrderNumberValue = transaction.ReferenceNumber;
            TypeValue = transaction.GetDisplayTansactionType();
            // "F" with no precision uses the current culture's default number of decimal digits,
            // so 12.5 reads "$12.50" under en-US.
            OrderTotalValue = "$" + transaction.TransactionValue.ToString("F");
        }
    }
}
