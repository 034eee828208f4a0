/*
 * Envelope wrapping MemberDealsData under the MemberDeals property.
 */
namespace Ralmevik.DTO.Responses
{
    public class MemberDealsResponse
    {
        public MemberDealsData MemberDeals { get; set; }
    }
}
