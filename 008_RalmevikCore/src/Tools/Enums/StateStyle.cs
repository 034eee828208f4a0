/*
 * The visual states an input control can be styled for.
 */
namespace Ralmevik.Core.Tools.Enums 
{
    public enum StateStyle
    {
        Unfocused,
        Focused,
        Filled,
        Disabled,
        Error
    }
}
