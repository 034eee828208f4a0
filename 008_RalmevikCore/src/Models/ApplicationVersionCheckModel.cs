/*
 * Holds two flags from an application version check: whether an update is required and whether one
 * is recommended.
 */
namespace Ralmevik.Core.Models
{
    public class ApplicationVersionCheckModel
    {
        public bool UpdateRequired { get; set; }
        public bool UpdateRecommended { get; set; }
    }
}
