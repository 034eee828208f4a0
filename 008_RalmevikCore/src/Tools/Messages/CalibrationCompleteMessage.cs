using Ralmevik.Core.Interfaces;

namespace Ralmevik.Core.Tools.Messages {
    /// <summary>
    /// Sent when the tester's calibration is done, with the last result it gave.
    /// </summary>
    public class CalibrationCompleteMessage : MvxMessageBase<AccuBlueResult> {
        public CalibrationCompleteMessage(object sender, AccuBlueResult lastTestResult) : base(sender, lastTestResult) { }
    }
}
