/*
 * Parameter bundle passed when navigating to the SpinLite water test view model. It carries the
 * pool profile, the device and two result-related flags.
 */
using Ralmevik.DTO;

namespace Ralmevik.Core.Models {
    public class SpinLiteWaterTestViewModelParameters {
        public PoolProfile PoolProfile { get; set; }
        public Device Device { get; set; }
        public bool DeviceHasResults { get; set; }

        /// <summary>True when the screen was opened from the results screen.</summary>
        public bool CameFromResults { get; set; }

        public SpinLiteWaterTestViewModelParameters() { }

        /// <summary>
        /// Sets three of the four properties; CameFromResults stays false unless it is assigned
        /// afterward.
        /// </summary>
        public SpinLiteWaterTestViewModelParameters(PoolProfile poolProfile, Device device, bool deviceHasResults) {
            PoolProfile = poolProfile;
            Device = device;
            DeviceHasResults = deviceHasResults;
        }
    }
}
