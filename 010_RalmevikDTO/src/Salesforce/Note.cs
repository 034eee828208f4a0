/*
 * A note with its author, subject, text and id. CreationDate is null when the payload lacks it.
 */
using System;
using Ralmevik.DTO.Salesforce;
using Newtonsoft.Json;

namespace Ralmevik.DTO.Salesforce
{
    public class Note
    {
        public string CreatedBy { get; set; }

        public DateTime? CreationDate { get; set; }

        public string Id { get; set; }

        public string Subject { get; set; }

        public string Text { get; set; }
    }
}
