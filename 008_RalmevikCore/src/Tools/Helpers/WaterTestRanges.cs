/*
 * Outer limits for each water reading, one range per type with no spa-only or salt-band variants.
 * pH alone starts above zero, at 6.
 */
using Ralmevik.Core.Models;

namespace Ralmevik.Core.Tools.Helpers
{
    public static class WaterTestRanges
    {
		/// <summary>
		/// Each ideal range in WaterTestIdealRanges lies inside its counterpart here, for example
		/// pH 7.2–7.8 within 6–9 and salt 4000–5000 within 0–10000.
		/// </summary>
		public static readonly WaterTestRange PHRange = new WaterTestRange { Start = 6, End = 9 };
		public static readonly WaterTestRange CYARange = new WaterTestRange { Start = 0, End = 300 };
		public static readonly WaterTestRange FACRange = new WaterTestRange { Start = 0, End = 15 };
		public static readonly WaterTestRange ALKRange = new WaterTestRange { Start = 0, End = 250 };
		public static readonly WaterTestRange TACRange = new WaterTestRange { Start = 0, End = 15 };
		public static readonly WaterTestRange TDSRange = new WaterTestRange { Start = 0, End = 10000 };
		public static readonly WaterTestRange FERange = new WaterTestRange { Start = 0, End = 10 };
		public static readonly WaterTestRange CURange = new WaterTestRange { Start = 0, End = 10 };
		/// <summary>
		/// PO is in ppb (see POUnit), so 4000 here is on a different scale from the ppm bounds
		/// around it.
		/// </summary>
		public static readonly WaterTestRange PORange = new WaterTestRange { Start = 0, End = 4000 };
		public static readonly WaterTestRange CARange = new WaterTestRange { Start = 0, End = 1500 };
		public static readonly WaterTestRange NARange = new WaterTestRange { Start = 0, End = 10000 };
		public static readonly WaterTestRange BromineRange = new WaterTestRange { Start = 0, End = 33 };
		public static readonly WaterTestRange Biguanides = new WaterTestRange { Start = 0, End = 80 };
		public static readonly WaterTestRange SaltRange = new WaterTestRange { Start = 0, End = 10000 };
	}
}
