/*
 * Categories for tagging exceptions; None and Unknown are distinct values.
 */
namespace Ralmevik.Core.Tools.Enums
{
    public enum ExceptionTag
    {
        Server,
        Authorization,
        App,
        Unknown,
        WebEps,
        None,
        Fragmentation
    }
}
