using Foundation;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Cells
{
    /// <summary>
    /// Image-and-label row the pool detail screen shows for a device (DeviceListItemViewModel).
    /// </summary>
    [Register(nameof(ImageLabelTableViewCell))]
    public class ImageLabelTableViewCell : BaseTableViewCell
    {
    }
}
