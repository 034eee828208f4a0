/*
 * Enumerates navigation sources; Unknown comes first, so it is the default value.
 */
namespace Ralmevik.Core.Models.Analytics
{
    public enum NavigationContext
    {
        Unknown,
        SpinLiteWaterTest,
        WaterTestInput,
        SiriAccuble
    }
}
