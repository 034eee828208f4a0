namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// A device row of the pool detail screen (the iOS pool detail maps its image-and-label cell
    /// to it).
    /// </summary>
    public class DeviceListItemViewModel : BaseCellViewModel
    {
    }
}
