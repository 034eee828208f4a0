using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Ralmevik.Core.Interfaces;
using Ralmevik.DTO;
using Ralmevik.DTO.Enums;

namespace Ralmevik.Core.Services
{
    /// <summary>
    /// The loyalty calculation checkout asks the basket service for, made from the current basket
    /// and the member's rewards summary.
    /// </summary>
    public static class BasketLoyaltyExtensions
    {
        /// <summary>
        /// TenderTotalExcludingTax is the basket total less its tax and the gift cards paying it;
        /// the earned points and club reward come from the rewards summary (none without it).
        /// A missing basket gives a NotFound status.
        /// </summary>
        public static async Task<LoyaltyCalcResult> GetLoyaltyCalc(this IBasketService basketService)
        {
            var basket = await basketService.GetCurrentBasketAsync();
            if (basket == null)
            {
                return new LoyaltyCalcResult { StatusCode = nameof(HttpStatusCode.NotFound) };
            }
            var result = new LoyaltyCalcResult
            {
                StatusCode = nameof(HttpStatusCode.OK),
                TenderTotalExcludingTax = basket.OrderTotal - basket.TaxTotal - basket.ABHGiftTotal - basket.ClutchGiftTotal - basket.NonABHGiftTotal,
            };
            if (Mvx.IoCProvider != null && Mvx.IoCProvider.TryResolve<IRewardsService>(out var rewardsService))
            {
                var summary = (await rewardsService.GetRewardsSummaryAsync())?.Rewards;
                if (summary != null)
                {
                    result.LoyaltyAccount.EarnedPoints = summary.CurrentRewardPoints;
                    result.ClubReward = summary.RewardsTotal;
                }
            }
            return result;
        }
    }
}
