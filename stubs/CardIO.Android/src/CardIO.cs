// Stand-in for the Card.IO Android binding (Card.IO.CardIOActivity, Card.IO.CreditCard), written
// from the Android app's callers: the app starts CardIOActivity for a result and reads the
// CreditCard extra "io.card.payment.scanResult". The device has no camera, so the activity ends
// at once with Result.Canceled and no scan result, as a user backing out of the scanner does.
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Card.IO
{
    public class CardIOActivity : Activity
    {
        public const string ExtraScanResult = "io.card.payment.scanResult";

        public CardIOActivity()
        {
        }

        protected CardIOActivity(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>Whether this device can scan cards (it has no camera).</summary>
        public static bool CanReadCardWithCamera() => false;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Console.Error.WriteLine("[Card.IO] no camera on this device: scan cancelled");
            SetResult(Result.Canceled);
            Finish();
        }
    }

    /// <summary>A scanned card.</summary>
    public class CreditCard : Java.Lang.Object, IParcelable
    {
        public CreditCard()
        {
        }

        public CreditCard(string cardNumber, int expiryMonth, int expiryYear, string cvv, string postalCode, string cardholderName)
        {
            CardNumber = cardNumber;
            ExpiryMonth = expiryMonth;
            ExpiryYear = expiryYear;
            Cvv = cvv;
            PostalCode = postalCode;
            CardholderName = cardholderName;
        }

        public string CardNumber { get; set; }

        public int ExpiryMonth { get; set; }

        public int ExpiryYear { get; set; }

        public string Cvv { get; set; }

        public string PostalCode { get; set; }

        public string CardholderName { get; set; }

        /// <summary>The number with all but the last four digits masked.</summary>
        public string RedactedCardNumber
            => string.IsNullOrEmpty(CardNumber) || CardNumber.Length <= 4
                ? CardNumber
                : new string('•', CardNumber.Length - 4) + CardNumber.Substring(CardNumber.Length - 4);
    }
}

namespace Io.Card.Payment
{
    /// <summary>Keeps the Java package namespace the app imports.</summary>
    internal static class NamespaceDoc
    {
    }
}
