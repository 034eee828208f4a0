/*
 * Wraps a list of Device records; the list is null unless it is set.
 */
namespace Ralmevik.DTO.Responses
{
    public class DeviceListResponse
    {
        public System.Collections.Generic.List<Device> Devices { get; set; }
    }
}
