using Ralmevik.Core.Tools.Constants;
using Ralmevik.DTO.Constants;
using static Ralmevik.Core.Tools.Helpers.WaterTestUnits;

namespace Ralmevik.Core.Tools.Helpers
{
	public static class WaterTestHelper
	{
		/// <summary>
		/// pH has no unit (empty string) and phosphates read in ppb; every other type falls
		/// through to ppm, so a new ppb reading needs its own case.
		/// </summary>
		public static string GetWaterTestUnit(WaterTestType type)
		{
			switch (type)
			{
				case WaterTestType.pH:
					return PHUnit;
				case WaterTestType.Phosphates:
					return ppb;
				default: return ppm;
			}
		}
	}
}
