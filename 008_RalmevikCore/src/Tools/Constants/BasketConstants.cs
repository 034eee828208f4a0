/*
 * Basket string codes LATER and TODAY, plus the default shipment id.
 */
namespace Ralmevik.Core.Tools.Constants
{
    public static class BasketConstants
    {
        public const string Later = "LATER";
        public const string Today = "TODAY";
        public const string DefaultShipmentId = "me";
    }
}
