using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	public partial class PromoCodeTableViewCell
	{
		/// <summary>Rounds the bottom corners of the cell's root by the given radius (0 squares them).</summary>
		private void BottomMask(int radius) => Root.RoundBottomOnly(radius, null);
	}
}
