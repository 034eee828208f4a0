/*
 * Envelope wrapping one pool profile under PoolProfile.
 */
namespace Ralmevik.DTO.Responses
{
    public class PoolProfileResponse
    {
        public PoolProfile PoolProfile { get; set; }
    }
}
