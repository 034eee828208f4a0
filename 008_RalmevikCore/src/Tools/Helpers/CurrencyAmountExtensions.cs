using System;

namespace Ralmevik.Core.Tools.Helpers
{
    public static class CurrencyAmountExtensions
    {
        /// <summary>The amount rounded to cents (none counts as 0).</summary>
        public static decimal ToCurrencyAmountBy2DecimalPlaces(this decimal? amount) => Math.Round(amount ?? 0M, 2);

        public static decimal ToCurrencyAmountBy2DecimalPlaces(this decimal amount) => Math.Round(amount, 2);
    }
}
