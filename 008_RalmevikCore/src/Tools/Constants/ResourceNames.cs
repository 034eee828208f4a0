/*
 * Embedded FAQ JSON manifest name; it must match the embedded path exactly.
 */
namespace Ralmevik.Core.Tools.Constants
{
    public static class ResourceNames
    {
        public const string FAQ = "Ralmevik.Core.Tools.Embebbed.faq.json";
    }
}
