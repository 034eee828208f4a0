namespace Ralmevik.Core.Interfaces
{
    using System;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using System.Threading;
    using Ralmevik.DTO;

    /// <summary>
    /// Test options.
    /// </summary>
    public enum TestOption {
        /// <summary>
        /// Readings typed in by hand from a test kit. Either way, results go to
        /// SubmitWaterTestAsync for signed-in users or SubmitGuestWaterTestAsync for guests. Every
        /// reading there is nullable, so any value that was not measured can be left null. The
        /// guest version takes a full PoolProfile, while the signed-in version takes only a profile
        /// id.
        /// </summary>
        Manual,
        /// <summary>
        /// Readings from a connected Bluetooth tester, sent through the same submit methods as
        /// manual readings.
        /// </summary>
        Digital
    }

    /// <summary>
    /// Water test service.
    /// </summary>
    public interface IWaterTestService
    {
        /// <summary>
        /// Submits the water test async.
        /// </summary>
        /// <returns>The water test async.</returns>
        Task<WaterTreatmentPlan> SubmitWaterTestAsync(
            float? pH,
            float? freeAvailableChlorine,
            float? totalAlkalinity,
            float? cyanuricAcid,
            float? totalChlorine,
            float? calcium,
            float? phosphates,
            float? tds,
            float? iron,
            float? copper,
            string poolProfileId,
            float? biguanides,
            bool? blackAlgae,
            bool? cloudyHazyWater,
            bool? darkOilyWaterRing,
            bool? dirtyFilter,
            bool? freshFill,
            bool? greenYellowBrownAlgae,
            float? salt,
            bool? scaleFormation,
            bool? surfaceStains,
            bool? waterFoaming,
            float? bromine,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Submits the guest water test async.
        /// </summary>
        /// <returns>The guest water test async.</returns>
        Task<WaterTreatmentPlan> SubmitGuestWaterTestAsync(
            float? pH,
            float? freeAvailableChlorine,
            float? totalAlkalinity,
            float? cyanuricAcid,
            float? totalChlorine,
            float? calcium,
            float? phosphates,
            float? tds,
            float? iron,
            float? copper,
            PoolProfile poolProfile,
            float? biguanides,
            bool? blackAlgae,
            bool? cloudyHazyWater,
            bool? darkOilyWaterRing,
            bool? dirtyFilter,
            bool? freshFill,
            bool? greenYellowBrownAlgae,
            float? salt,
            bool? scaleFormation,
            bool? surfaceStains,
            bool? waterFoaming,
            float? bromine,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the water test history async.
        /// </summary>
        /// <returns>The water test history async.</returns>
        /// <param name="poolProfileId">Pool profile identifier.</param>
        /// <param name="startDate">Start date.</param>
        /// <param name="endDate">End date.</param>
        Task<List<WaterTest>> GetWaterTestHistoryAsync(
            string poolProfileId,
            DateTime startDate,
            DateTime endDate,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the treatment plan async.
        /// </summary>
        /// <returns>The treatment plan async.</returns>
        /// <param name="poolProfileId">Pool profile identifier.</param>
        Task<WaterTreatmentPlan> GetTreatmentPlanAsync(
            string poolProfileId,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the treatment plan pdf async.
        /// </summary>
        /// <returns>The treatment plan pdf async.</returns>
        /// <param name="poolProfileId">Pool profile identifier.</param>
        /// <param name="resultId">Result identifier.</param>
        Task<string> GetTreatmentPlanPdfAsync(
            string poolProfileId,
            string resultId,
            CancellationToken token = default(CancellationToken));
    }


}
