namespace Ralmevik.Core.Tools.Enums
{
    /// <summary>
    /// The Bluetooth meter families a device can be added as.
    /// </summary>
    public enum DeviceType
    {
        BlueMeter,
        NovaMax,
        NovaPro
    }
}
