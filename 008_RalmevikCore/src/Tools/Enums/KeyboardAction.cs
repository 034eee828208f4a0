/*
 * Keyboard return-key actions; Unspecified is 0, so it is the default.
 */
namespace Ralmevik.Core.Tools.Enums
{
    public enum KeyboardAction
    {
        Unspecified,
        Done,
        Go,
        Next,
        None,
        Previous,
        Search,
        Send
    }
}
