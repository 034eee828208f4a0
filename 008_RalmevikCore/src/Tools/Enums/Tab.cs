/*
 * Tabs in declared order, Home first with value 0.
 */
namespace Ralmevik.Core.Tools.Enums
{
    public enum Tab
    {
        Home,
        MyPool,
        Shop,
        Locations,
        Perks
    }
}
