namespace Ralmevik.Core.Tools.Helpers
{
    /// <summary>
    /// Carries no data. It exists only as a type to pass or match on.
    /// </summary>
    public class CardScanArgs
    {
        public CardScanArgs()
        {
        }
    }
}
