/*
 * Describes one accepted card type: its name, display text, image, allowed number lengths and
 * prefixes as strings, whether checksum verification is on, and the security code length.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class PaymentCardSpec
    {
        public string CardType { get; set; }

        public bool ChecksumVerificationEnabled { get; set; }

        public string Description { get; set; }

        public string Image { get; set; }

        public string Name { get; set; }

        public List<string> NumberLengths { get; set; }

        public List<string> NumberPrefixes { get; set; }

        public int SecurityCodeLength { get; set; }
    }
}
