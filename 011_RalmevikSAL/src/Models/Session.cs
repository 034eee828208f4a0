using System;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.SAL.Models
{
    /// <summary>
    /// The signed-in (or guest) customer's session with the shop, kept in secure storage under
    /// "Session". Token is the raw Authorization header value ("Bearer ...").
    /// </summary>
    public class Session
    {
        public string Token { get; set; }

        public string RefreshToken { get; set; }

        public string CustomerId { get; set; }

        public string BasketId { get; set; }

        public int CartCount { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime ExpireTime { get; set; }

        public Customer Customer { get; set; }
    }
}
