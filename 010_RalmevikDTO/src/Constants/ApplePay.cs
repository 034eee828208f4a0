namespace Ralmevik.DTO.Constants
{
    /// <summary>
    /// The single shipping method a device wallet sheet offers for an order picked up in store.
    /// </summary>
    public static class ApplePay
    {
        public const string STORE_PICKUP_TITLE = "Store Pickup";
        public const string STORE_PICKUP_ID = "PickUpAtStore";
    }

    /// <summary>
    /// Names the app browses the catalog by.
    /// </summary>
    public static class Network
    {
        public const string PACK_A_POINT_CATEGORY_NAME = "Pack A Point";
    }
}
