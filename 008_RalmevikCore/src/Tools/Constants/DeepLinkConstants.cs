/*
 * Key names for deep-link parameters: one for segment, one for id.
 */
namespace Ralmevik.Core.Tools.Constants
{
    public static class DeepLinkConstants
    {
        public const string SEGMENT = "segment";
        public const string ID      = "id";
    }
}
