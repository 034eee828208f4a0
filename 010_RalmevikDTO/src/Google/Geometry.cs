/*
 * Wraps a place's location coordinates under a single Location property.
 */
namespace Ralmevik.DTO.Google
{
    public class Geometry
    {
        public GoogleCoordinates Location { get; set; }
    }
}
