/*
 * A latitude and longitude pair as doubles, used to hold a store's position.
 */
namespace Ralmevik.DTO
{
    public class Coordinates
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
