/*
 * Gives a placeholder name to every pool profile with no pool name and reports their ids in one
 * logged error. The list is changed in place and returned.
 */
using System.Collections.Generic;
using System.Linq;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.DTO;
using Ralmevik.SAL;

namespace Ralmevik.Core.Tools.Extensions
{
	public static class PoolProfileExtension
	{
		public static List<PoolProfile> SanitizeAndLogPoolProfileErrors(this List<PoolProfile> poolProfiles, ILogger Logger, string email, string relateId)
		{

			List<string> poolProfileIdsWithNoPoolName = new List<string>();

			foreach (var profile in poolProfiles)
			{
				if (string.IsNullOrEmpty(profile.PoolName))
				{
					poolProfileIdsWithNoPoolName.Add(profile.Id);
					// Example: a profile with id "42" and an empty name becomes "Default - 42".
					profile.PoolName = $"Default - { profile.Id}";
				}
			}

			// Nothing is logged when every profile already had a name.
			if (!poolProfileIdsWithNoPoolName.Any())
			{
				return poolProfiles;
			}

			var properties = new Dictionary<string, string>();
			properties.Add("Email", email);
			properties.Add("RelateId", relateId);
			properties.Add("PoolProfileIds", string.Join(",", poolProfileIdsWithNoPoolName.ToArray()));
			Logger.Error(ExceptionTag.Server, new InvalidPoolProfilesException("Pool profiles missing required information"), properties);
			return poolProfiles;
		}
	}
}
