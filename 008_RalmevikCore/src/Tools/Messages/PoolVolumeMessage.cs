namespace Ralmevik.Core.Tools.Messages {
    /// <summary>
    /// Pool volume message.
    /// </summary>
    public class PoolVolumeMessage : MvxMessageBase<float> {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ralmevik.Core.Tools.Messages.PoolVolumeMessage"/> class.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="calculatedVolume">Calculated volume.</param>
        public PoolVolumeMessage(object sender, float calculatedVolume) : base(sender, calculatedVolume) { }
    }
}
