/*
 * Carries an amount change and a flag for decreasing a hold.
 */
namespace Ralmevik.Core.Models
{
    public class GiftCardRecalculateModel
    {
        public double DeltaAmount { get; set; }
        public bool DecreaseHold { get; set; }
    }
}
