namespace Ralmevik.Core.Interfaces
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// AccuBlue service.
    /// </summary>
    public interface IAccuBlueService
    {
        /// <summary>
        /// Gets a value indicating whether this instance is pending water test.
        /// </summary>
        /// <value><c>true</c> if this instance is pending water test; otherwise, <c>false</c>.</value>
        bool IsPendingWaterTest { get; }

        /// <summary>
        /// Gets the unprocessed results.
        /// </summary>
        /// <value>The unprocessed results.</value>
        Queue<AccuBlueResult> UnprocessedResults { get; }

        /// <summary>
        /// Prepares for water test.
        /// </summary>
        /// <returns>The for water test.</returns>
        Task<bool> PrepareForWaterTestAsync();

        /// <summary>
        /// Starts the water test.
        /// </summary>
        /// <returns>The water test.</returns>
        Task<bool> StartWaterTestAsync(
             AccuBlueSanitizationType accuSanitizationType,
            AccuBlueDiskType accuDiscType);

        /// <summary>
        /// Gets the status.
        /// </summary>
        /// <value>The status.</value>
        AccuBlueServiceStatus Status { get;  }

        /// <summary>
        /// Registers the handler.
        /// </summary>
        /// <param name="handler">Handler.</param>
        void RegisterHandler(IAccuBlueStatusHandler handler);

        /// <summary>
        /// Unregisters the handler.
        /// </summary>
        /// <param name="handler">Handler.</param>
        void UnregisterHandler(IAccuBlueStatusHandler handler);

        /// <summary>
        /// Purge this instance.
        /// </summary>
        void Purge();

        /// <summary>
        /// Clears the connection.
        /// </summary>
        void ClearConnection();

        /// <summary>
        /// Runs the tester's leak-find test again.
        /// </summary>
        Task<AccuBlueTestStatus> TryLeakFindTestAsync();

        /// <summary>
        /// True once InitializeAccuBlue has looked for the tester.
        /// </summary>
        bool IsInitiated { get; }

        /// <summary>
        /// Looks for the tester.
        /// </summary>
        Task InitializeAccuBlue();

        /// <summary>
        /// True while the paired kit waits for its calibration.
        /// </summary>
        bool IsCalibrationRequired();

        /// <summary>
        /// The handler told about the calibration (registered like RegisterHandler).
        /// </summary>
        IAccuBlueStatusHandler StatusDelegate { get; set; }

        /// <summary>
        /// Starts calibrating the tester found by InitializeAccuBlue.
        /// </summary>
        void OnCalibrate();

        /// <summary>
        /// Stops a calibration that is under way.
        /// </summary>
        void CancelCalibration();
	}
}
