/*
 * Starts and stops speech-to-text and reports whether permission has been authorised.
 */
namespace Ralmevik.Core.Interfaces
{
    public interface ISpeechToTextService
    {
        void StartSpeechToText();

        void StopSpeechToText();

        bool IsPermissionAuthorised();
    }
}
