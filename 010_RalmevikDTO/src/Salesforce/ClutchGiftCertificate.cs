/*
 * Models a gift-card lookup response and reduces one card's balances to two figures.
 * GetCardDetails finds the card by number in ClutchResponse.Cards, asks that Card for its
 * spendable balance and its summed holds, and packs card, balance and holds into a ClutchGiftCard.
 * A Card's Balances list mixes ordinary entries and holds, which IsHold tells apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralmevik.DTO.Salesforce
{
    public class ClutchGiftCertificate 
    {
        [Newtonsoft.Json.JsonProperty("c_clutch_response")]
        public ClutchResponse ClutchResponse { get; set; }

        [Newtonsoft.Json.JsonProperty("_v")]
        public string V { get; set; }

        [Newtonsoft.Json.JsonProperty("_type")]
        public string Type { get; set; }

        [Newtonsoft.Json.JsonProperty("c_operation")]
        public string Operation { get; set; }

        /// <summary>
        /// ClutchResponse and its Cards must be non-null. The number match is exact and
        /// case-sensitive, the first match wins, and an unknown number returns null.
        /// </summary>
        public ClutchGiftCard GetCardDetails(string cardNumber)
        {
            var card = ClutchResponse.Cards.FirstOrDefault(x => x.CardNumber == cardNumber);

            if (card == null)
                return null;

            double balance = card.GetBalance();
            double holdAmount = card.SumHolds();

            return new ClutchGiftCard { Card = card, Balance = balance, HoldAmount = holdAmount };
        }

    }

    public class Balance
    {
        public double Amount { get; set; }

        public int Scale { get; set; }

        [Newtonsoft.Json.JsonProperty("balanceType")]
        public string BalanceType { get; set; }

        [Newtonsoft.Json.JsonProperty("balanceCode")]
        public string BalanceCode { get; set; }

        [Newtonsoft.Json.JsonProperty("isHold")]
        public bool IsHold { get; set; }

        [Newtonsoft.Json.JsonProperty("holdingTransactionId")]
        public string HoldingTransactionId { get; set; }
    }

    public class Card
    {
        [Newtonsoft.Json.JsonProperty("cardNumber")]
        public string CardNumber { get; set; }

        [Newtonsoft.Json.JsonProperty("cardSetId")]
        public string CardSetId { get; set; }

        public List<Balance> Balances { get; set; }

        [Newtonsoft.Json.JsonProperty("isEnrolled")]
        public bool IsEnrolled { get; set; }

        [Newtonsoft.Json.JsonProperty("sequenceNr")]
        public int SequenceNr { get; set; }

        /// <summary>
        /// Takes only the first non-hold entry, or 0 when there is none; balances [hold 10, 50,
        /// hold 5] give 50.
        /// </summary>
        public double GetBalance()
        {
            var result = Balances.FirstOrDefault(x => !x.IsHold);

            return result?.Amount ?? 0;
        }

        /// <summary>
        /// Adds every hold entry, so the same list gives 10 + 5 = 15, and a list with no holds
        /// gives 0. Balances must be non-null here and in GetBalance.
        /// </summary>
        public double SumHolds()
        {
            return Balances.Where(x => x.IsHold).Sum(x => x?.Amount) ?? 0;
        }
    }

    public class ClutchResponse
    {
        public List<Card> Cards { get; set; }

        [Newtonsoft.Json.JsonProperty("usedCache")]
        public bool UsedCache { get; set; }

        public bool Success { get; set; }

        [Newtonsoft.Json.JsonProperty("requestRef")]
        public string RequestRef { get; set; }

        [Newtonsoft.Json.JsonProperty("didOverdraw")]
        public bool DidOverdraw { get; set; }

        [Newtonsoft.Json.JsonProperty("errorMessage")]
        public string ErrorMessage { get; set; }
    }

    public class ClutchGiftCard
    {
        public Card Card { get; set; }

        public double Balance { get; set; }

        public double HoldAmount { get; set; }
    }
}
