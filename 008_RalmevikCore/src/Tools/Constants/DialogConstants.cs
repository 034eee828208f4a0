/*
 * Dialog sizing constants: the maximum dialog height, the cell height and the header height.
 */
namespace Ralmevik.Core.Tools.Constants
{
	public static class DialogConstants
	{
		public const int MaxDialogHeight = 450;
		public const int MaxCellDialogHeight = 50;
		public const int DialogHeaderHeight = 50;
	}
}
