using System;
using Ralmevik.iOS.Helpers;
using UIKit;

namespace Ralmevik.iOS.Views.Base
{
    /// <summary>
    /// What a card scan read, as the review of the scan shows it.
    /// </summary>
    public class CardScanInformation
    {
        public string CardNumber { get; set; }
        public string Month { get; set; }
        public string Year { get; set; }
        public string CVV { get; set; }
        public UIImage Image { get; set; }
    }

    /// <summary>
    /// The review of a card scan, for the add-card screen that asked for it.
    /// </summary>
    public class CardScanViewModel
    {
        public CardScanViewModel(UIViewController requester, CardScanInformation info)
        {
            Requester = requester;
            Info = info;
        }

        public UIViewController Requester { get; }
        public CardScanInformation Info { get; }
    }

    public static class CardScanStringExtensions
    {
        /// <summary>The last <paramref name="count"/> characters (all of a shorter text).</summary>
        public static string GetLast(this string text, int count) =>
            text == null || text.Length <= count ? text : text.Substring(text.Length - count);
    }

    public abstract partial class BaseAddPaymentMethodViewController<TViewModel>
    {
        /// <summary>
        /// Shows the review of a scan. This device's scanner reads no card, so there is nothing
        /// to review and the form keeps what was typed.
        /// </summary>
        protected void ShowViewModel(CardScanViewModel cardScanViewModel)
        {
            if (string.IsNullOrEmpty(cardScanViewModel.Info.CardNumber))
            {
                "card scan: no card read".Log();
                return;
            }
            $"card scan: a card ending {cardScanViewModel.Info.CardNumber.GetLast(4)} read".Log();
        }
    }
}
