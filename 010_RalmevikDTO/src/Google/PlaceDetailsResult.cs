/*
 * Envelope holding a single place result under the Result property.
 */
namespace Ralmevik.DTO.Google
{
    public class PlaceDetailsResult
    {
        public GoogleResult Result { get; set; }
    }
}
