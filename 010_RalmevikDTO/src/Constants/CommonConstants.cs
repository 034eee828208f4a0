namespace Ralmevik.DTO.Constants
{
    /// <summary>
    /// Cache key and lifetime of the device list.
    /// </summary>
    public static class CommonConstants
    {
        public const string KeyDevices = "devices";

        /// <summary>Days a cached device list is kept.</summary>
        public const int ExpireDay = 1;
    }
}
