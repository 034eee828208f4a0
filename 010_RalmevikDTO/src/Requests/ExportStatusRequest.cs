/*
 * Carries a single status string as an export status request body.
 */
namespace Ralmevik.DTO.Requests
{
    public class ExportStatusRequest
    {
        public string Status { get; set; }
    }
}
