/*
 * Unit labels for each water reading: pH's unit is empty, PO uses ppb and the rest use ppm.
 * WaterTestHelper returns the generic ppm and ppb fields.
 */
namespace Ralmevik.Core.Tools.Helpers
{
	public static class WaterTestUnits
	{
		public static readonly string PHUnit = string.Empty;
		public static readonly string CYAUnit = "ppm";
		public static readonly string FACUnit = "ppm";
		public static readonly string ALKUnit = "ppm";
		public static readonly string TACUnit = "ppm";
		public static readonly string TDSUnit = "ppm";
		public static readonly string MTUnit = "ppm";
		public static readonly string POUnit = "ppb";
		public static readonly string CAUnit = "ppm";
		public static readonly string NAUnit = "ppm";
		public static readonly string ppm = "ppm";
		public static readonly string ppb = "ppb";

	}
}
