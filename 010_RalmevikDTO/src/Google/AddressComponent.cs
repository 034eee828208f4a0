/*
 * One address part in long and short form, tagged with its types.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Google
{
    public class AddressComponent
    {
        public string LongName { get; set; }
        public string ShortName { get; set; }
        public List<string> Types { get; set; }
    }
}
