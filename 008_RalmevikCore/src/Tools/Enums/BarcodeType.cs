/*
 * Distinguishes a reward barcode from an account barcode.
 */
namespace Ralmevik.Core.Tools.Enums
{
    public enum BarcodeType
    {
        Reward,
        Account
    }
}
