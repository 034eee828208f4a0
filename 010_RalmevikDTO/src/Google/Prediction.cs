/*
 * One prediction: its display text and the id of its place.
 */
namespace Ralmevik.DTO.Google
{
    public class Prediction
    {
        public string Description { get; set; }
        public string PlaceId { get; set; }
    }
}
