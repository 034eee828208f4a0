// Stand-in for the Firebase Android bindings (Firebase.FirebaseApp, Firebase.Messaging), written
// from the Android app's callers: the app initialises Firebase and subclasses the messaging
// service. The device has no push service, so no token or message is ever delivered.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;

namespace Firebase
{
    public sealed class FirebaseApp : Java.Lang.Object
    {
        private static readonly object Gate = new object();
        private static FirebaseApp _instance;

        private FirebaseApp(Context context)
        {
            ApplicationContext = context;
        }

        public Context ApplicationContext { get; }

        public static FirebaseApp Instance
        {
            get
            {
                lock (Gate)
                    return _instance ?? throw new Java.Lang.IllegalStateException("Default FirebaseApp is not initialized in this process. Make sure to call FirebaseApp.InitializeApp(Context) first.");
            }
        }

        /// <summary>Initialises the default app once; later calls return it.</summary>
        public static FirebaseApp InitializeApp(Context context)
        {
            lock (Gate)
                return _instance ??= new FirebaseApp(context);
        }
    }
}

namespace Firebase.Messaging
{
    /// <summary>A push message: sender, data and notification parts.</summary>
    public class RemoteMessage : Java.Lang.Object
    {
        public RemoteMessage(string from, IDictionary<string, string> data)
        {
            From = from;
            Data = data ?? new Dictionary<string, string>();
        }

        public string From { get; }

        public IDictionary<string, string> Data { get; }
    }

    /// <summary>The service that receives tokens and messages; subclasses override the callbacks.</summary>
    public class FirebaseMessagingService : Service
    {
        public FirebaseMessagingService()
        {
        }

        protected FirebaseMessagingService(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public virtual void OnNewToken(string token)
        {
        }

        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }
    }
}
