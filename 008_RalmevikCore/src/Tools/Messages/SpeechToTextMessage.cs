/*
 * Messenger message with a string payload; the constructor fills only Payload, and SpeechToText is
 * set separately.
 */
namespace Ralmevik.Core.Tools.Messages
{
    public class SpeechToTextMessage : MvxMessageBase<string>
    {
        public SpeechToTextMessage(object sender, string payload) : base(sender, payload)
        {
        }

        public string SpeechToText { get; set; }
    }
}
