/*
 * Collection view cell with a single lazy-loading image outlet; ApplyBindings binds nothing, and
 * ReleaseDesignerOutlets disposes and clears that image.
 */
using Foundation;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Views.Base;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("LazyImageCollectionViewCell")]
	public class LazyImageCollectionViewCell : BaseCollectionViewCell
	{
		protected override void ApplyBindings()
		{
		}

		[Outlet]
		private MvxLazyImageLoadingView Image { get; set; }

		private void ReleaseDesignerOutlets()
		{
			if (Image != null)
			{
				Image.Dispose();
				Image = null;
			}
		}
	}
}
