namespace Ralmevik.Core.Interfaces
{
    using System;
    using Ralmevik.Core.Models;

    /// <summary>
    /// AccuBluetooth status handler interface.
    /// </summary>
    public interface IAccuBlueStatusHandler
    {
        /// <summary>
        /// Ons the status changed.
        /// </summary>
        /// <param name="status">Status.</param>
        void OnStatusChanged(AccuBlueServiceStatus status);

        /// <summary>
        /// Ons the results received.
        /// </summary>
        /// <returns><c>true</c>, if results received was ond, <c>false</c> otherwise.</returns>
        /// <param name="result">Result.</param>
        bool OnResultsReceived(AccuBlueResult result);

        /// <summary>
        /// Ons the progress update.
        /// </summary>
        /// <param name="progress">Progress.</param>
        void OnProgressUpdate(double progress);

        /// <summary>
        /// Ons the test failure.
        /// </summary>
        /// <param name="error">Error.</param>
        void OnTestFailure(AccuBlueError error);
	}
}
