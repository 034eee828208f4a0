// Stand-in for AndroidX.Core (ContextCompat, ResourcesCompat, NotificationCompat,
// NotificationManagerCompat, BlendModeColorFilterCompat, HtmlCompat) and AndroidX.Lifecycle
// (the process life-cycle owner, whose observers' [Lifecycle.Event.OnStart/OnStop] methods the
// device calls when the app comes to the foreground and goes to the background).
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) => Android.Graphics.Color.FromResource(id).ToArgb();

        public static Drawable GetDrawable(Context context, int id) => Drawable.FromResource(id);
    }
}

namespace AndroidX.Core.Content.Resources
{
    public static class ResourcesCompat
    {
        public static int GetColor(Android.Content.Res.Resources res, int id, Java.Lang.Object theme) => Android.Graphics.Color.FromResource(id).ToArgb();

        public static Drawable GetDrawable(Android.Content.Res.Resources res, int id, Java.Lang.Object theme) => Drawable.FromResource(id);
    }
}

namespace AndroidX.Core.App
{
    public static class NotificationCompat
    {
        public class Builder : Java.Lang.Object
        {
            readonly Notification _notification = new Notification();

            public Builder(Context context, string channelId) { _notification.ChannelId = channelId; }

            public Builder SetContentTitle(string title) { _notification.Title = title; return this; }
            public Builder SetContentText(string text) { _notification.Text = text; return this; }
            public Builder SetAutoCancel(bool autoCancel) { _notification.AutoCancel = autoCancel; return this; }
            public Builder SetContentIntent(PendingIntent intent) { _notification.ContentIntent = intent; return this; }
            /// <summary>
            /// Priority, color and small icon are dropped here rather than stored on the
            /// notification, as NotificationCompat would do.
            /// </summary>
            public Builder SetPriority(int priority) => this;
            public Builder SetColor(int argb) => this;
            public Builder SetChannelId(string channelId) { _notification.ChannelId = channelId; return this; }
            public Builder SetSmallIcon(int icon) => this;
            public Notification Build() => _notification;
        }
    }

    public class NotificationManagerCompat : Java.Lang.Object
    {
        NotificationManagerCompat() { }

        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();

        public bool AreNotificationsEnabled() => NotificationManager.Instance.AreNotificationsEnabled();

        public void Notify(int id, Notification notification) => NotificationManager.Instance.Notify(id, notification);
    }
}

namespace AndroidX.Core.Graphics
{
    public enum BlendModeCompat
    {
        SrcIn = 5,
        SrcAtop = 9,
    }

    public static class BlendModeColorFilterCompat
    {
        /// <summary>
        /// Color and mode are ignored, and every call gives a plain new filter. AndroidX builds a
        /// filter that tints with the given color in the given mode.
        /// </summary>
        public static ColorFilter CreateBlendModeColorFilterCompat(int color, BlendModeCompat blendModeCompat) => new ColorFilter();
    }
}

namespace AndroidX.Core.Text
{
    public static class HtmlCompat
    {
        public const int FromHtmlModeLegacy = 0;
        public const int FromHtmlModeCompact = 63;

        /// <summary>
        /// The flags are ignored by both overloads here, and the second also drops the image
        /// getter. HtmlCompat uses the flags to choose block separation, and calls the image getter
        /// for img tags.
        /// </summary>
        public static ISpanned FromHtml(string source, int flags) => Html.FromHtml(source, null);

        public static ISpanned FromHtml(string source, int flags, Html.IImageGetter imageGetter, Html.ITagHandler tagHandler) => Html.FromHtml(source, tagHandler);
    }
}

namespace AndroidX.Core.View
{
    // The namespace is imported by the app; nothing from it is called.
    internal static class Namespace { }
}

namespace AndroidX.Lifecycle
{
    public interface ILifecycleObserver : IJavaObject { }

    public interface ILifecycleOwner : IJavaObject
    {
        Lifecycle Lifecycle { get; }
    }

    public class Lifecycle : Java.Lang.Object
    {
        public void AddObserver(ILifecycleObserver observer) => Device.LifecycleObservers.Add(observer);

        public void RemoveObserver(ILifecycleObserver observer) => Device.LifecycleObservers.Remove(observer);

        public sealed class Event : Java.Lang.Object
        {
            [AttributeUsage(AttributeTargets.Method)]
            public sealed class OnStartAttribute : Attribute { }

            [AttributeUsage(AttributeTargets.Method)]
            public sealed class OnStopAttribute : Attribute { }

            [AttributeUsage(AttributeTargets.Method)]
            public sealed class OnResumeAttribute : Attribute { }

            [AttributeUsage(AttributeTargets.Method)]
            public sealed class OnPauseAttribute : Attribute { }
        }
    }

    public sealed class ProcessLifecycleOwner : Java.Lang.Object, ILifecycleOwner
    {
        static readonly ProcessLifecycleOwner _instance = new ProcessLifecycleOwner();

        public static ILifecycleOwner Get() => _instance;

        public Lifecycle Lifecycle { get; } = new Lifecycle();
    }
}
