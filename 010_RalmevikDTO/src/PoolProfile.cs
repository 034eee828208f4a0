/*
 * Describes one pool: its name, address, type and size in gallons. It also stores equipment brands
 * and sanitizer choices as plain strings, an optional tablet count, the testing device, and its
 * water tests.
 */
using Ralmevik.DTO.Constants;

namespace Ralmevik.DTO
{
    public class PoolProfile
    {
        public string Id { get; set; }

        public string PoolName { get; set; }

        /// <summary>
        /// Uses the shared Address type, so its formatters return an empty string when Address_1 is
        /// null.
        /// </summary>
        public Address PoolAddress { get; set; }

        public PoolType PoolType { get; set; }

        public int SizeInGallons { get; set; }

        public string Designation { get; set; }

        public string Liner { get; set; }

        public string Sanitization { get; set; }

        public string PumpBrand { get; set; }

        public string FilterBrand { get; set; }

        public string CoverBrand { get; set; }

        public string HeaterBrand { get; set; }

        public string ChlorinatorBrand { get; set; }

        public string LightsBrand { get; set; }

        public string CleanerBrand { get; set; }

        public string SpaSanitizer { get; set; }

        public string OtherSanitizer { get; set; }

        /// <summary>
        /// Null means no tablet count was given, which is distinct from zero.
        /// </summary>
        public int? Tablets { get; set; }

        /// <summary>Pool device id of the device the pool is tested with (see Device.PoolSelectedDeviceId).</summary>
        public string PoolSelectedDeviceId { get; set; }

        /// <summary>The pool's water tests, latest first.</summary>
        public System.Collections.Generic.List<WaterTest> WaterTests { get; set; }

        /// <summary>
        /// Valid only when both Id and PoolName contain a non-whitespace character, so a PoolName
        /// of " " fails. No other field, including PoolAddress or SizeInGallons, is checked.
        /// </summary>
        public bool IsValid() => !string.IsNullOrWhiteSpace(Id) && !string.IsNullOrWhiteSpace(PoolName);
    }
}
