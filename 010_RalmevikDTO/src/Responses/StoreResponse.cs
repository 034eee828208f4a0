/*
 * Envelope whose StoreLocation holds one RalmevikStore.
 */
namespace Ralmevik.DTO.Responses
{
    public class StoreResponse
    {
        public RalmevikStore StoreLocation { get; set; }
    }
}
