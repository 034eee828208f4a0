/*
 * Four water readings, each nullable so a reading can be left out.
 */
namespace Ralmevik.DTO.Requests
{
    public class CreateWaterTestRequest
    {
        public float? Ph { get; set; }
        public float? FreeAvailableChlorine { get; set; }
        public float? TotalAlkalinity { get; set; }
        public float? CyanuricAcid { get; set; }
    }
}
