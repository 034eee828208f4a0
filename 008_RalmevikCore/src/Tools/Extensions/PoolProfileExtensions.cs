/*
 * Maps a pool profile's type to image resource names and display labels, and its sanitization code
 * to a sanitizer kind and checks. Unknown pool types fall back to the pool-only values in all
 * three type switches.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;

namespace Ralmevik.Core.Tools.Extensions
{
	public static class PoolProfileExtensions
	{
		public static string GetPoolIconImage(this PoolProfile poolProfile)
		{
			switch (poolProfile.PoolType)
			{
				case PoolType.PoolOnly:
					return "ic_poolprofile";
				case PoolType.SpaOnly:
					return "ic_spaonly";
				case PoolType.PoolAndSpa:
					return "ic_poolspa";
				default:
					return "ic_poolprofile";
			}
		}

		public static string GetPoolBackgroundImage(this PoolProfile poolProfile)
		{
			switch (poolProfile.PoolType)
			{
				case PoolType.PoolOnly:
					return "img_poolprofileheader";
				case PoolType.SpaOnly:
					return "img_spaprofileheader";
				case PoolType.PoolAndSpa:
					return "img_comboprofileheader";
				default:
					return "img_poolprofileheader";
			}
		}

		public static string GetPoolTypeString(this PoolType poolType)
		{
			switch (poolType)
			{
				case PoolType.PoolOnly:
					return Strings.Pool_Only;
				case PoolType.SpaOnly:
					return Strings.Spa_Only;
				case PoolType.PoolAndSpa:
					return Strings.Pool_and_Spa;
				default:
					return Strings.Pool_Only;
			}
		}

		/// <summary>
		/// Codes "1" to "3" map to chlorine, bromine and biguanide. Any other code, including null,
		/// is treated as salt.
		/// </summary>
		public static AccuBlueSanitizationType? SanitizationType(this PoolProfile poolProfile)
		{
			switch (poolProfile.Sanitization)
			{
				case "1":
					return AccuBlueSanitizationType.Chlorine;
				case "2":
					return AccuBlueSanitizationType.Bromine;
				case "3":
					return AccuBlueSanitizationType.Biguanide;
				case "4":
				case "5":
				case "6":
				default:
					return AccuBlueSanitizationType.Salt;
			}
		}

		public static bool IsSaltPool(this PoolProfile poolProfile)
		{
			// This check uses the shared salt option list rather than SanitizationType, which
			// treats every code outside "1" to "3" as salt.
			return PoolProfileOptions.SaltPoolSanitizerOptions.Contains(poolProfile.Sanitization);
		}

		public static bool IsBrominePool(this PoolProfile poolProfile)
		{
			// The codes "2" and "3" here match the bromine and biguanide cases in
			// SanitizationType.
			return poolProfile.Sanitization == "2";
		}

		public static bool IsBiguanidesPool(this PoolProfile poolProfile)
		{
			return poolProfile.Sanitization == "3";
		}

	}
}
