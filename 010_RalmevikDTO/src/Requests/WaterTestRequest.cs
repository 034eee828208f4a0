/*
 * Two water test payloads with the same nullable readings and condition flags; the guest one
 * describes the pool inline, the other points at a saved pool profile by id.
 */
namespace Ralmevik.DTO.Requests
{
    /// <summary>
    /// Describes the pool inline, by surface, volume, salt flag, type and sanitizer, instead of by
    /// profile id.
    /// </summary>
    public class WaterTestGuestRequest
    {
        /// <summary>
        /// PoolSurfaceNo and PoolSanitizerNo are strings while PoolTypeNo is an int, so the three
        /// codes differ in type.
        /// </summary>
        public string PoolSurfaceNo { get; set; }
        public float? PoolVolume { get; set; }
        public bool? IsSalt { get; set; }
        public int? PoolTypeNo { get; set; }
        public string PoolSanitizerNo { get; set; }
        /// <summary>
        /// Every reading is nullable, so a value left out stays null rather than becoming zero.
        /// </summary>
        public float? Ph { get; set; }
        public float? FreeAvailableChlorine { get; set; }
        public float? TotalAlkalinity { get; set; }
        public float? CyanuricAcid { get; set; }
        public float? Copper { get; set; }
        public float? Iron { get; set; }
        public float? TDS { get; set; }
        public float? Phosphates { get; set; }
        public float? Bromine { get; set; }
        public float? Calcium { get; set; }
        public float? TotalChlorine { get; set; }
        public float? Biguanides { get; set; }
        /// <summary>
        /// Yes/no observations of the water; null means not reported, which differs from false.
        /// </summary>
        public bool? BlackAlgae { get; set; }
        public bool? CloudyHazyWater { get; set; }
        public bool? DarkOilyWaterRing { get; set; }
        public bool? DirtyFilter { get; set; }
        public bool? FreshFill { get; set; }
        public bool? GreenYellowBrownAlgae { get; set; }
        /// <summary>
        /// Salt is a numeric reading placed among the flags, unlike the IsSalt flag above.
        /// </summary>
        public float? Salt { get; set; }
        public bool? ScaleFormation { get; set; }
        public bool? SurfaceStains { get; set; }
        public bool? WaterFoaming { get; set; }
    }

    /// <summary>
    /// Same readings and flags as the guest form, tied to a stored pool through PoolProfileId.
    /// </summary>
    public class WaterTestRequest
    {
        public string PoolProfileId { get; set; }
        public float? Ph { get; set; }
        public float? FreeAvailableChlorine { get; set; }
        public float? TotalAlkalinity { get; set; }
        public float? CyanuricAcid { get; set; }
        public float? Copper { get; set; }
        public float? Iron { get; set; }
        public float? TDS { get; set; }
        public float? Phosphates { get; set; }
        public float? Bromine { get; set; }
        public float? Calcium { get; set; }
        public float? TotalChlorine { get; set; }
        public float? Biguanides { get; set; }
        public bool? BlackAlgae { get; set; }
        public bool? CloudyHazyWater { get; set; }
        public bool? DarkOilyWaterRing { get; set; }
        public bool? DirtyFilter { get; set; }
        public bool? FreshFill { get; set; }
        public bool? GreenYellowBrownAlgae { get; set; }
        public float? Salt { get; set; }
        public bool? ScaleFormation { get; set; }
        public bool? SurfaceStains { get; set; }
        public bool? WaterFoaming { get; set; }
    }
}
