/*
 * Turns an order into display strings for one row of a transaction list. The constructor formats
 * the id, status, item count, date and total. Selecting the row runs the navigation delegate
 * supplied by the caller through OnCellSelected.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class TransactionCellViewModel : BaseCellViewModel, IHandleSelection
    {
        private string _transactionId;
        private string _transactionDate;
        private string _transactionItemTotal;
        private string _rewardPoints;
        private string _pointsLabelText;

        public string TransactionId
        {
            get => _transactionId;
            set => SetProperty(ref _transactionId, value);
        }

        public string TransactionDate
        {
            get => _transactionDate;
            set => SetProperty(ref _transactionDate, value);
        }

        public string TransactionItemTotal
        {
            get => _transactionItemTotal;
            set => SetProperty(ref _transactionItemTotal, value);
        }

        public string RewardPoints
        {
            get => _rewardPoints;
            set => SetProperty(ref _rewardPoints, value);
        }

        public string PointsLabelText
        {
            get => _pointsLabelText;
            set => SetProperty(ref _pointsLabelText, value);
        }

        /// <summary>The order's status, its number of product lines and the subscription it belongs to, if any.</summary>
        public string TransactionStatus { get; }
        public int ItemCount { get; }
        /// <summary>
        /// True once SubscriptionName is set to a non-empty value, so an unset or empty name counts
        /// as no subscription.
        /// </summary>
        public bool BelongsToSubscription => !string.IsNullOrEmpty(SubscriptionName);
        public string SubscriptionName { get; set; }

        /// <summary>
        /// Always true, so every row of this type is treated as selectable.
        /// </summary>
        public bool HandleSelection => true;

        public Func<Task> OnCellSelected { get; private set; }

        public TransactionCellViewModel(Order order, Func<Task> navigationAction)
        {
            TransactionId = order.Id;
            TransactionStatus = order.Status.ToString();
            // A null ProductItems list counts as zero items instead of failing.
            ItemCount = order.ProductItems?.Count ?? 0;
            // The "d" format gives the short date pattern of the current culture, so the same date
            // reads differently on devices with different regional settings.
            TransactionDate = order.CreationDate.ToString("d");
            // The total uses en-US formatting on every device. For example, 12.5 becomes "12.50"
            // with a period as the decimal mark and no currency sign.
            TransactionItemTotal = order.OrderTotal.ToString("0.00", new CultureInfo("en-US"));
            PointsLabelText = Strings.pts.ToUpper();
            OnCellSelected = navigationAction;
        }
    }
}
