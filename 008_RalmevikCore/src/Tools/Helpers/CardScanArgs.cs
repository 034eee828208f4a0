namespace Ralmevik.Core.Tools.Helpers
{
    /// <summary>
    /// A card scan: the request, and what the scanner read (nothing on a device without one).
    /// </summary>
    public class CardScanArgs
    {
        public CardScanArgs()
        {
        }

        // What the device's card scanner read, for the screen that reviews it; a request carries
        // none of it, and a device without a scanner reads nothing.
        public string CardNumber { get; set; }
        public int ExipryMonth { get; set; }
        public int ExipryYear { get; set; }
        public bool? ExpiryPreGen13YearDigit { get; set; }
        public string CopiedFormat { get; set; }
        public object CardImage { get; set; }
    }
}
