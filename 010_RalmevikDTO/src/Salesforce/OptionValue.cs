/*
 * One value of an option, with its price and whether it is the default.
 */
using Ralmevik.DTO.Salesforce;
using Newtonsoft.Json;

namespace Ralmevik.DTO.Salesforce
{
    public class OptionValue
    {
        public bool Default { get; set; }

        public string Id { get; set; }

        public string Name { get; set; }

        public double Price { get; set; }
    }
}
