/*
 * Holds a single link string under Link.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class SimpleLink
    {
        public string Link { get; set; }
    }
}
