/*
 * Named text colors that code selects by enum value.
 */
namespace Ralmevik.Core.Tools.Enums
{
	public enum TextColorEnum
    {
        CoolGrey,
        CheckoutRedeemedColor
    }
}
