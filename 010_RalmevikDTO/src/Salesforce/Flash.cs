/*
 * A message from the service, with its type, path, text and details.
 */
using Ralmevik.DTO.Salesforce;
using Newtonsoft.Json;
using System;

namespace Ralmevik.DTO.Salesforce
{
    public class Flash
    {
        public string Type { get; set; }

        public string Path { get; set; }

        public string Message { get; set; }

        public FlashDetails Details { get; set; }
    }
}
