// Stand-in for the Airship (UrbanAirship) Android SDK, written from the Android app's callers:
// Autopilot.AutomaticTakeOff at application start and the Firebase integration the messaging
// service forwards tokens and messages to. The device has no push service: take-off records the
// application, and forwarded messages are logged and handled as data only.
using System;
using Android.App;
using Android.Content;
using Firebase.Messaging;

namespace UrbanAirship
{
    public static class Autopilot
    {
        private static readonly object Gate = new object();

        /// <summary>The application Airship took off with, or null before take-off.</summary>
        public static Application Application { get; private set; }

        public static bool IsFlying => Application != null;

        /// <summary>Takes off once for the application; later calls do nothing.</summary>
        public static void AutomaticTakeOff(Application application)
        {
            if (application == null)
                throw new ArgumentNullException(nameof(application));
            lock (Gate)
            {
                if (Application != null)
                    return;
                Application = application;
            }
            Android.Util.Log.Info("UrbanAirship", "Airship took off (no push channel on this device)");
        }
    }
}

namespace UrbanAirship.Push.Fcm
{
    public static class AirshipFirebaseIntegration
    {
        /// <summary>The last registration token the app handed over, as the push provider would register it.</summary>
        public static string Token { get; private set; }

        public static void ProcessNewToken(Context context)
        {
            Android.Util.Log.Info("UrbanAirship", "new FCM token");
        }

        public static void ProcessNewToken(Context context, string token)
        {
            Token = token;
            ProcessNewToken(context);
        }

        /// <summary>Handles a push message on the calling thread: whether it was an Airship push.</summary>
        public static bool ProcessMessageSync(Context context, RemoteMessage message)
        {
            if (message == null)
                return false;
            var isAirship = message.Data.ContainsKey("com.urbanairship.push.ALERT");
            Android.Util.Log.Info("UrbanAirship", $"message from {message.From} ({(isAirship ? "Airship" : "other")})");
            return isAirship;
        }
    }
}
