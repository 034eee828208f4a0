/*
 * Cacheable water test state: nullable chemistry readings, nullable yes/no observations, the
 * AccuBlue disk type and the pool profile it belongs to. Null means a value has not been given.
 * Clear resets the readings and observations, so the same object can hold a new test while keeping
 * its id, disk type and profile.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.DTO;
using MonkeyCache.FileStore;
using Newtonsoft.Json;

namespace Ralmevik.Core.Models.ModelState
{
	public class WaterTestState : ICachedEntity<string>
    {
		/// <summary>
		/// Defaults to "default", so instances created without setting Id carry the same key.
		/// </summary>
		public string Id { get; set; } = "default";
		public float? Ph { get; set; }

        public float? FreeAvailableChlorine { get; set; }

        public float? TotalAlkalinity { get; set; }

        public float? CyanuricAcid { get; set; }

        public float? TotalAvailableChlorine { get; set; }

        public float? CalciumHardness { get; set; }

        public float? TotalDissolvedSolids { get; set; }

        public float? Phosphates { get; set; }

        public float? Iron { get; set; }
        public float? Copper { get; set; }
        public float? Biguanides { get; set; }
        public float? Bromine { get; set; }
        public float? Salt { get; set; }

        public bool? BlackAlgae { get; set; }
        public bool? CloudyHazyWater { get; set; }
        public bool? DarkOilyWaterRing { get; set; }
        public bool? DirtyFilter { get; set; }
        public bool? FreshFill { get; set; }
        public bool? GreenYellowBrownAlgae { get; set; }
        public bool? ScaleFormation { get; set; }
        public bool? SurfaceStains { get; set; }
        public bool? WaterFoaming { get; set; }
        
        public AccuBlueDiskType AccuBlueDiskType { get; set; }
        public DTO.PoolProfile PoolProfile { get; set; }
        /// <summary>
        /// True both when PoolProfile is null and when it has a null Id.
        /// </summary>
        public bool IsPendingCreationPoolProfile => PoolProfile?.Id == null;
        public System.DateTime DateLastCached  { get; set; }

		/// <summary>
		/// Sets all thirteen readings and nine observations to null; Id, AccuBlueDiskType,
		/// PoolProfile and DateLastCached keep their values.
		/// </summary>
		public void Clear()
		{
            Ph = null;
            FreeAvailableChlorine = null;
            TotalAlkalinity = null;
            CyanuricAcid = null;
            TotalAvailableChlorine = null;
            CalciumHardness = null;
            TotalDissolvedSolids = null;
            Phosphates = null;
            Iron = null;
            Copper = null;
            Biguanides = null;
            Bromine = null;
            BlackAlgae = null;
            CloudyHazyWater = null;
            DarkOilyWaterRing = null;
            DirtyFilter = null;
            FreshFill = null;
            GreenYellowBrownAlgae = null;
            Salt = null;
            ScaleFormation = null;
            SurfaceStains = null;
            WaterFoaming = null;
        }

    }
}
