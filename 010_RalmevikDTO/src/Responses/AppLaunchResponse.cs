/*
 * Envelope wrapping the AppLaunch payload under a property of the same name.
 */
namespace Ralmevik.DTO.Responses
{
    public class AppLaunchResponse
    {
        public AppLaunch AppLaunch { get; set; }
    }
}
