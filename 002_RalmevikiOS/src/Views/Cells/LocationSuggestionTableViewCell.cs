using Foundation;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Row showing one location suggestion's description text.
    /// </summary>
    [Register("LocationSuggestionTableViewCell")]
	public class LocationSuggestionTableViewCell : BaseTableViewCell
    {
        protected override void ApplyBindings()
		{
		}

		[Outlet]
		private UILabel DescriptionLabel { get; set; }

		private void ReleaseDesignerOutlets()
		{
			if (DescriptionLabel != null)
			{
				DescriptionLabel.Dispose();
				DescriptionLabel = null;
			}
		}
	}
}
