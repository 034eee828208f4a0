/*
 * Values start at 1, so a default 0 matches no shape.
 */
namespace Ralmevik.Core.Tools.Enums
{
    public enum PoolShape
    {
        Round     = 1,
        Rectangle = 2,
        Oval      = 3
    }
}
