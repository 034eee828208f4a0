/*
 * A content card of a CardType with title, description and image URL. It can hold a primary and a
 * secondary CallToAction, and either may be null.
 */
using Ralmevik.DTO.Constants;

namespace Ralmevik.DTO
{
    public class Card
    {
        public CardType CardType { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string ImageUrl { get; set; }

        public CallToAction PrimaryCta { get; set; }

        public CallToAction SecondaryCta { get; set; }
    }
}
