/*
 * Perk transactions plus a string Token sent with them.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Responses
{
    public class PerksHistoryResponse
    {
        public List<PerkTransaction> PerksTransactions { get; set; }
        public string Token { get; set; }
    }
}
