using Foundation;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Cells
{
    /// <summary>
    /// Plain one-label row the device-type screen maps its rows to.
    /// </summary>
    [Register(nameof(LabelTableViewCell))]
    public class LabelTableViewCell : BaseTableViewCell
    {
    }
}
