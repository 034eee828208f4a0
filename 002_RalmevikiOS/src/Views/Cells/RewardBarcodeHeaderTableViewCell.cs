/*
 * Registers a table cell under the name RewardBarcodeHeaderTableViewCell so that layouts can find
 * it; it declares no outlets or bindings of its own.
 */
using Foundation;
using Ralmevik.iOS.Common.Extensions;
using Ralmevik.iOS.Common.Utilities;
using Ralmevik.iOS.View.Base;

using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("RewardBarcodeHeaderTableViewCell")]
    public class RewardBarcodeHeaderTableViewCell : BaseTableViewCell
    {
        static RewardBarcodeHeaderTableViewCell()
        {
        }

        #region Dispose
		private void ReleaseDesignerOutlets()
		{
        }
		#endregion
	}
}
