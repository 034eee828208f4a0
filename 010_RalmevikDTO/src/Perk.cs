/*
 * One perk: a code, a whole-number amount, an expiry time and a sort position.
 */
using System;

namespace Ralmevik.DTO
{
    public class Perk
    {
        public string Code { get; set; }

        public int Amount { get; set; }

        public DateTime Expiration { get; set; }

        public int SortOrder { get; set; }
    }
}
