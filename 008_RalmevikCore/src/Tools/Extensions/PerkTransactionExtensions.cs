/*
 * Maps a perk transaction's type to its display label from the shared Strings resources.
 */
using Ralmevik.DTO;
using Ralmevik.DTO.Enums;
using static Ralmevik.Core.Tools.Strings;
namespace Ralmevik.Core.Tools.Extensions
{
	public static class PerkTransactionExtensions
	{

		public static string GetDisplayTansactionType(this PerkTransaction perkTransaction)
		{
			switch (perkTransaction.TransactionType)
			{
				case PerkTransactionType.Purchase:
					return PerksPointsEarned;
				case PerkTransactionType.PointAdjustment:
					return PerksRewardsAdjustment;
				case PerkTransactionType.Redemption:
					return Redeemed;
				case PerkTransactionType.SignUpBonus:
					return SignupBonus;
				case PerkTransactionType.Return:
					return Return;
				default:
					// Unlisted types fall back on the sign of the value. Negative-value
					// transactions show as redeemed, and all others show as points earned.
					if (perkTransaction.IsNegativeValueTransaction())
					{
						return Redeemed;
					}
					else
					{
						return PerksPointsEarned;
					}
			}
		}
	}
}
