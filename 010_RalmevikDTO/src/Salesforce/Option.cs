/*
 * A product option with its description, image and the list of its selectable values.
 */
using Ralmevik.DTO.Salesforce;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class Option
    {
        public string Description { get; set; }

        public string Id { get; set; }

        public string Image { get; set; }

        public string Name { get; set; }

        public List<OptionValue> Values { get; set; }
    }
}
