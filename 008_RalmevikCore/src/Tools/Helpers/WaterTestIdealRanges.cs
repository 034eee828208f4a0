/*
 * Target ranges for water readings, each a static readonly WaterTestRange with Start and End. They
 * are kept apart from the wider measurable limits in WaterTestRanges. Several readings have a
 * second SpaOnly range. Salt has four bands named after the salt codes 7 to 10 in
 * PoolProfileOptions. NA has three bands. Nothing here chooses between these variants.
 */
using Ralmevik.Core.Models;

namespace Ralmevik.Core.Tools.Helpers
{
    public static class WaterTestIdealRanges
    {
		/// <summary>
		/// The f suffix is needed because bounds such as 7.2 are fractional; whole-number bounds
		/// elsewhere need none.
		/// </summary>
		public static readonly WaterTestRange PHRange = new WaterTestRange { Start = 7.2f, End = 7.8f };

		public static readonly WaterTestRange CYANoSaltRange = new WaterTestRange { Start = 30, End = 100 };
		/// <summary>
		/// The salt variant raises only the lower bound, from 30 to 50; both end at 100.
		/// </summary>
		public static readonly WaterTestRange CYASaltRange = new WaterTestRange { Start = 50, End = 100 };

		public static readonly WaterTestRange FACRange = new WaterTestRange { Start = 1, End = 4 };
		public static readonly WaterTestRange FACSpaOnlyRange = new WaterTestRange { Start = 2, End = 5 };

		public static readonly WaterTestRange ALKRange = new WaterTestRange { Start = 80, End = 120 };
		/// <summary>
		/// Each TAC bound sits 0.2 outside the FAC bound: 0.8–4.2 against 1–4, and spa-only 1.8–5.2
		/// against 2–5.
		/// </summary>
		public static readonly WaterTestRange TACRange = new WaterTestRange { Start = 0.8f, End = 4.2f };
		public static readonly WaterTestRange TACSpaOnlyRange = new WaterTestRange { Start = 1.8f, End = 5.2f };

		public static readonly WaterTestRange TDSRange = new WaterTestRange { Start = 0, End = 2500 };
		public static readonly WaterTestRange CURange = new WaterTestRange { Start = 0, End = 0.2f };	//0.0 - 0.2ppm	
		public static readonly WaterTestRange FERange = new WaterTestRange { Start = 0, End = 0.2f };	//0.0 - 0.2ppm	
		public static readonly WaterTestRange PORange = new WaterTestRange { Start = 0, End = 100 }; //0 - 100 ppb

		public static readonly WaterTestRange CARange = new WaterTestRange { Start = 200, End = 400 };
		public static readonly WaterTestRange CARangeSpaOnly = new WaterTestRange { Start = 150, End = 250 };

		/// <summary>
		/// The three NA bands do not touch; readings from 3500 to 4300, or from 4700 to 5800, fall
		/// in none of them.
		/// </summary>
		public static readonly WaterTestRange NALowRange = new WaterTestRange { Start = 2500, End = 3500 };
		public static readonly WaterTestRange NAMidRange = new WaterTestRange { Start = 4300, End = 4700 };
		public static readonly WaterTestRange NAHighRange = new WaterTestRange { Start = 5800, End = 6200 };

		public static readonly WaterTestRange BromineRange = new WaterTestRange { Start = 2, End = 4 };
		public static readonly WaterTestRange BromineRangeSpaOnly = new WaterTestRange { Start = 4, End = 6 };

		public static readonly WaterTestRange Biguanides = new WaterTestRange { Start = 40, End = 50 };

		/// <summary>
		/// The salt bands overlap: a reading of 3200 falls within 2700–3400, 3000–4000 and
		/// 3000–4500, and only the last band, 4000–5000, excludes it.
		/// </summary>
		public static readonly WaterTestRange Salt_7_2700_3400 = new WaterTestRange { Start = 2700, End = 3400 };
		public static readonly WaterTestRange Salt_8_3000_4000 = new WaterTestRange { Start = 3000, End = 4000 };
		public static readonly WaterTestRange Salt_9_3000_4500 = new WaterTestRange { Start = 3000, End = 4500 };
		public static readonly WaterTestRange Salt_10_4000_5000 = new WaterTestRange { Start = 4000, End = 5000 };

		/// <summary>
		/// A zero-width range with both bounds at 0.
		/// </summary>
		public static readonly WaterTestRange NotApplicable = new WaterTestRange { Start = 0, End = 0 };

	}
}
