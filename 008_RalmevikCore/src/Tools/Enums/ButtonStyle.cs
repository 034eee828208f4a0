/*
 * Visual variants for styling a button, including a Default.
 */
namespace Ralmevik.Core.Tools.Enums
{
    public enum ButtonStyle
    {
        Primary,
        Secondary,
        Text,
        Trinary,
        GreyText,
        Default
    }
}
