/*
 * One review: score, up and down votes, title and content, and a creation time with offset. It
 * also carries a verified-buyer flag, a sentiment double, the product id and the reviewer.
 */
using System;

namespace Ralmevik.DTO.Yotpo
{
    public class Review
    {
        public int Id { get; set; }
        public int Score { get; set; }
        public int VotesUp { get; set; }
        public int VotesDown { get; set; }
        public string Content { get; set; }
        public string Title { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public bool VerifiedBuyer { get; set; }
        public double Sentiment { get; set; }
        public int ProductId { get; set; }
        public ReviewUser User { get; set; }
    }
}
