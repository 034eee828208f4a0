/*
 * True when the pickup date equals the shared Today label, ignoring case. A null or empty date
 * gives false.
 */
using Ralmevik.DTO.Salesforce;
using System;

namespace Ralmevik.Core.Tools.Extensions
{
	public static class StoreAvailabilityExtension
	{
		public static bool CanPickupToday(this StoreAvailability store)
		{
			return !string.IsNullOrEmpty(store.PickupDate) && store.PickupDate.Equals(Strings.Today, StringComparison.InvariantCultureIgnoreCase);
		}
	}
}
