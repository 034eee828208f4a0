/*
 * Two error body shapes, each reduced to one message by GetErrorMessage.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ralmevik.DTO.Responses
{
    public class ErrorResponse
    {
        public string Errors { get; set; }

        public List<string> Email { get; set; }

        public string GetErrorMessage()
        {
            var msg = Errors;
            // A non-empty Email list overrides Errors with its first entry.
            if (Email != null && Email.Any())
                msg = Email.FirstOrDefault();

            return msg;
        }
    }

    public class ErrorResponses
    {
        public List<string> Errors { get; set; }

        public string GetErrorMessage()
        {
            // Null or empty Errors both give null.
            return Errors?.FirstOrDefault();
        }
    }
}
