/*
 * Holds the Bottomline summary of a review result.
 */
namespace Ralmevik.DTO.Yotpo
{
    public class BottomLineResult
    {
        public Bottomline Bottomline { get; set; }
    }
}
