namespace Ralmevik.Core.Tools.Constants
{
    /// <summary>Names of the pool card background images.</summary>
    public static class AppImages
    {
        public const string AmplayerSmall = "amplayer_small";
        public const string PoolBlue = "pool_blue";
    }
}
