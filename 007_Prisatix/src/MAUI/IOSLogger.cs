/*
 * Writes each logger line to the iOS system log through NSLog, with "PRISATIX " in front.
 */
using Foundation;
using Prisatix.Base.Util;

namespace Prisatix.MAUI
{
    class IOSLogger : Logger
    {
        protected override void LogLine(string message)
        {
            string s = "PRISATIX " + message;
            NSLog.Log(@"{0}", (NSString)s);
        }
    }
}
