/*
 * Alignment choices; Left is 0, the default, and LeftAndCenterVertical adds vertical placement.
 */
namespace Ralmevik.Core.Tools.Enums
{
    public enum TextAlignment
    {
        Left,
        LeftAndCenterVertical,
        Center,
        Right
    }
}
