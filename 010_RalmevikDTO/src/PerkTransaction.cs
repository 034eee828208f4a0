/*
 * One entry in a perks history, with helpers that derive its sign and its expiry.
 */
using Ralmevik.DTO.Enums;
using System;

namespace Ralmevik.DTO
{
    public class PerkTransaction
    {
        public DateTime Date { get; set; }

        public PerkTransactionType TransactionType { get; set; }

        public string TransactionTypeId { get; set; }

        public double TransactionValue { get; set; }

        public int? PointsValue { get; set; }

        public int Perks { get; set; }

        public string ReferenceNumber { get; set; }

        public string EventName { get; set; }

        /// <summary>
        /// True for redemptions, for entries with no PointsValue, and for negative points. An
        /// earning of 50 points gives false, and one with null points gives true.
        /// </summary>
        public bool IsNegativeValueTransaction()
        {
            return this.TransactionType == PerkTransactionType.Redemption || !this.PointsValue.HasValue || this.PointsValue.Value < 0;
        }

        /// <summary>
        /// Date plus one calendar year. AddYears maps Feb 29 to Feb 28 of the next year.
        /// </summary>
        public DateTime GetGoodThroughDate()
        {
            return this.Date.AddYears(1);
        }
    }
}
