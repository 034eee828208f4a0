/*
 * Store locator view mode: Map (0, the default) or List.
 */
namespace Ralmevik.Core.Tools.Enums
{
    public enum StoreLocatorSegment
    {
        Map,
        List
    }
}
