/*
 * Page number, page size and total count of a paged result.
 */
namespace Ralmevik.DTO.Yotpo
{
    public class Pagination
    {
        public int Page { get; set; }
        public int PerPage { get; set; }
        public int Total { get; set; }
    }
}
