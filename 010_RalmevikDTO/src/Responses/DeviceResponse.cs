/*
 * Wraps a single Device record as a response body.
 */
namespace Ralmevik.DTO.Responses
{
    public class DeviceResponse
    {
        public Device Device { get; set; }
    }
}
