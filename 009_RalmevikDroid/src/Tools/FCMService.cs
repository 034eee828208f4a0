/*
 * Receives Firebase Cloud Messaging callbacks and forwards each new token and each incoming
 * message to the Airship Firebase integration. It passes the application context, not the service.
 */
using Android.App;
using Android.Content;
using Android.Util;
using AndroidX.Core.App;
using Firebase.Messaging;
using Xamarin.Essentials;
using UrbanAirship.Push.Fcm;

namespace Ralmevik.Droid.Tools
{
    [Service(), IntentFilter(new string[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class FCMService : FirebaseMessagingService
    {
        const string TAG = "FCMService";

        public override void OnNewToken(string token)
        {
            Log.Debug(TAG, "OnNewToken");
            AirshipFirebaseIntegration.ProcessNewToken(Android.App.Application.Context);
        }

        public override void OnMessageReceived(RemoteMessage message)
        {
            Log.Debug(TAG, "OnMessageReceived");
            // The message is handled synchronously within this callback.
            AirshipFirebaseIntegration.ProcessMessageSync(Android.App.Application.Context, message);
        }
    }
}
