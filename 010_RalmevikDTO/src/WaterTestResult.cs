/*
 * One result: an id, a test type id as a string, and its value.
 */
namespace Ralmevik.DTO
{
    public class WaterTestResult
    {
        public string Id { get; set; }

        public string WaterTestTypeId { get; set; }

        public WaterTestValue WaterTestValue { get; set; }
    }
}
