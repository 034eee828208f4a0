/*
 * Running platform; Unknown is 0, so an unset value reads as Unknown.
 */
namespace Ralmevik.Core.Tools.Enums
{
    public enum Platform
    {
        Unknown,
        iOS,
        Android
    }
}
