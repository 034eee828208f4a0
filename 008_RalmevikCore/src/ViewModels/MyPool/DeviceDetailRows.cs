namespace Ralmevik.Core.ViewModels.MyPool
{
    // The rows the device-detail screen's view maps to its cells.

    /// <summary>A device fact row: the pool name and its link.</summary>
    public class DeviceInfoItemViewModel : BaseCellViewModel
    {
    }

    /// <summary>A row of one text.</summary>
    public class StringViewModel : BaseCellViewModel
    {
    }

    /// <summary>The device orientation choice row.</summary>
    public class DeviceOrientationViewModel : BaseCellViewModel
    {
    }
}
