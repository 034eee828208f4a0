/*
 * Holds a highlight's title, body text and thumbnail reference for display.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class CHighlight
    {
        public string Title { get; set; }

        public string Body { get; set; }

        public string Thubnail { get; set; }
    }
}
