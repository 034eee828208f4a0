namespace Ralmevik.DTO
{
    /// <summary>
    /// The loyalty calculation for the current basket: what is left to pay before tax, the
    /// member's points and the club reward they can spend on it.
    /// </summary>
    public class LoyaltyCalcResult
    {
        /// <summary>Name of a Ralmevik.DTO.Enums.HttpStatusCode member ("OK" on success).</summary>
        public string StatusCode { get; set; }

        public double TenderTotalExcludingTax { get; set; }

        public LoyaltyAccount LoyaltyAccount { get; set; } = new LoyaltyAccount();

        public double ClubReward { get; set; }
    }

    public class LoyaltyAccount
    {
        public double EarnedPoints { get; set; }

        public double SpentPoints { get; set; }
    }
}
