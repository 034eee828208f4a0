/*
 * Holds a Device and a flag for whether it has results. Both are settable properties, and the
 * two-argument constructor defaults the flag to false.
 */
namespace Ralmevik.Core.ViewModels.MyPool;

public class PoolProfileListViewModelParameters
{
    Device _device;
    bool _deviceHasResults;

    public Device Device { get => _device; set => _device = value; }
    public bool DeviceHasResults { get => _deviceHasResults; set => _deviceHasResults = value; }
    public PoolProfileListViewModelParameters()
    {

    }
    public PoolProfileListViewModelParameters(Device device, bool deviceHasResults = false)
    {
        Device = device;
        DeviceHasResults = deviceHasResults;
    }
}
