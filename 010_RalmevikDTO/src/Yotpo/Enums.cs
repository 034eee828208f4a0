/*
 * Sort fields and directions with explicit numbers; neither enum carries a JSON converter
 * attribute.
 */
namespace Ralmevik.DTO.Yotpo
{
    public enum Sort
    {
        date = 0,
        votes_up = 1,
        votes_down = 2,
        time = 3,
        rating = 4,
        reviewer_type = 5
    }
    public enum SortDirection
    {
        asc = 0,
        desc = 1
    }
}
