/*
 * Carries one gift certificate code to apply.
 */
using Ralmevik.DTO.Enums;
using Newtonsoft.Json;

namespace Ralmevik.DTO.Salesforce
{
    public class GiftCertificateRequest
    {
        public string GiftCertificateCode { get; set; }
    }
}
