/*
 * Named text styles: heading levels, body sizes with bold and italic variants, and two extra
 * sizes.
 */
namespace Ralmevik.Core.Tools.Enums
{
	public enum TextStyle
    {
        H1,
        H2,
        H3,
        H4,
        B1,
        B2,
        B1Bold,
        B2Bold,
        B3,
        B3Bold,
        B4,
        B4Bold,
        B2Italic,
        LargeMedium,
        Medium
    }
}
