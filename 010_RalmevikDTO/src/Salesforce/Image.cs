/*
 * One product image: alt text, title, link and a DisBaseLink value.
 */
using Ralmevik.DTO.Salesforce;
using Newtonsoft.Json;

namespace Ralmevik.DTO.Salesforce
{
    public class Image
    {
        public string Alt { get; set; }

        public string DisBaseLink { get; set; }

        public string Link { get; set; }

        public string Title { get; set; }
    }
}
