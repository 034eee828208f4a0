// Stand-in for UIKit.UIApplication, UIApplicationDelegate, UIWindow, UIScreen, UIDevice,
// UITraitCollection and the scene types. UIApplication.Main does the device's part: it creates
// the delegate, calls FinishedLaunching and runs the main loop, with the key window's screen
// shown as text on standard output and taps and typing read from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
	public enum UIBackgroundFetchResult : ulong { NewData, NoData, Failed }

	public enum UIRemoteNotificationType : ulong { None = 0, Badge = 1, Sound = 2, Alert = 4 }

	public interface IUIApplicationDelegate : INativeObject
	{
		[Export ("application:didFinishLaunchingWithOptions:")]
		bool FinishedLaunching (UIApplication application, NSDictionary launchOptions) => true;
		[Export ("applicationDidBecomeActive:")]
		void OnActivated (UIApplication application) { }
		[Export ("applicationWillResignActive:")]
		void OnResignActivation (UIApplication application) { }
		[Export ("applicationDidEnterBackground:")]
		void DidEnterBackground (UIApplication application) { }
		[Export ("applicationWillEnterForeground:")]
		void WillEnterForeground (UIApplication application) { }
		[Export ("applicationWillTerminate:")]
		void WillTerminate (UIApplication application) { }
		[Export ("window")]
		UIWindow Window { get => null; set { } }
	}

	[Register ("UIApplicationDelegate", true)]
	public class UIApplicationDelegate : UIResponder, IUIApplicationDelegate
	{
		public UIApplicationDelegate () { }
		protected UIApplicationDelegate (NSObjectFlag t) : base (t) { }
		protected internal UIApplicationDelegate (NativeHandle handle) : base (handle) { }

		public virtual UIWindow Window { get; set; }

		public virtual bool WillFinishLaunching (UIApplication application, NSDictionary launchOptions) => true;
		public virtual bool FinishedLaunching (UIApplication application, NSDictionary launchOptions) { FinishedLaunching (application); return true; }
		public virtual void FinishedLaunching (UIApplication application) { }
		public virtual void OnActivated (UIApplication application) { }
		public virtual void OnResignActivation (UIApplication application) { }
		public virtual void DidEnterBackground (UIApplication application) { }
		public virtual void WillEnterForeground (UIApplication application) { }
		public virtual void WillTerminate (UIApplication application) { }
		public virtual void ReceiveMemoryWarning (UIApplication application) { }
		public virtual void RegisteredForRemoteNotifications (UIApplication application, NSData deviceToken) { }
		public virtual void FailedToRegisterForRemoteNotifications (UIApplication application, NSError error) { }
		public virtual void ReceivedRemoteNotification (UIApplication application, NSDictionary userInfo) { }
		public virtual void DidReceiveRemoteNotification (UIApplication application, NSDictionary userInfo, Action<UIBackgroundFetchResult> completionHandler) => completionHandler?.Invoke (UIBackgroundFetchResult.NoData);
		public virtual void ReceivedLocalNotification (UIApplication application, UILocalNotification notification) { }
		public virtual bool OpenUrl (UIApplication app, NSUrl url, NSDictionary options) => false;
		public virtual bool OpenUrl (UIApplication application, NSUrl url, string sourceApplication, NSObject annotation) => false;
		public virtual bool HandleOpenURL (UIApplication application, NSUrl url) => false;
		public virtual bool ContinueUserActivity (UIApplication application, NSUserActivity userActivity, UIApplicationRestorationHandler completionHandler) => false;
		public virtual void PerformFetch (UIApplication application, Action<UIBackgroundFetchResult> completionHandler) => completionHandler?.Invoke (UIBackgroundFetchResult.NoData);
		public virtual void HandleEventsForBackgroundUrl (UIApplication application, string sessionIdentifier, Action completionHandler) => completionHandler?.Invoke ();
		public virtual void PerformActionForShortcutItem (UIApplication application, UIApplicationShortcutItem shortcutItem, UIOperationHandler completionHandler) => completionHandler?.Invoke (false);
		public virtual UIInterfaceOrientationMask GetSupportedInterfaceOrientations (UIApplication application, UIWindow forWindow) => UIInterfaceOrientationMask.AllButUpsideDown;
		public virtual UISceneConfiguration GetConfiguration (UIApplication application, UISceneSession connectingSceneSession, UISceneConnectionOptions options) => new UISceneConfiguration ("Default Configuration", connectingSceneSession?.Role);
		public virtual void DidDiscardSceneSessions (UIApplication application, NSSet<UISceneSession> sceneSessions) { }
	}

	public delegate void UIApplicationRestorationHandler (NSObject [] uiObjects);
	public delegate void UIOperationHandler (bool success);

	public class NSUserActivity : NSObject
	{
		public NSUserActivity (string activityType) { ActivityType = activityType; }
		public string ActivityType { get; }
		public NSUrl WebPageUrl { get; set; }
		public NSDictionary UserInfo { get; set; }
	}

	public class UIApplicationShortcutItem : NSObject
	{
		public string Type { get; set; }
		public string LocalizedTitle { get; set; }
	}

	public class UILocalNotification : NSObject
	{
		public string AlertBody { get; set; }
		public string AlertTitle { get; set; }
		public NSDate FireDate { get; set; }
		public NSDictionary UserInfo { get; set; }
		public string SoundName { get; set; }
		public nint ApplicationIconBadgeNumber { get; set; }
	}

	public class UIApplicationOpenUrlOptions
	{
		public UIApplicationOpenUrlOptions () { Dictionary = new NSMutableDictionary (); }
		public UIApplicationOpenUrlOptions (NSDictionary dictionary) { Dictionary = dictionary ?? new NSMutableDictionary (); }
		public NSDictionary Dictionary { get; }
		public bool? UniversalLinksOnly { get; set; }
		public string SourceApplication => Dictionary ["UIApplicationOpenURLOptionsSourceApplicationKey"]?.ToString ();
	}

	public enum UIApplicationOpenExternalUrlOptions : long { UniversalLinksOnly }

	[Register ("UIApplication", true)]
	public class UIApplication : UIResponder
	{
		readonly List<UIWindow> windows = new List<UIWindow> ();
		UIWindow keyWindow;
		nint badge;

		public UIApplication () { }
		protected internal UIApplication (NativeHandle handle) : base (handle) { }

		public static UIApplication SharedApplication { get; private set; }

		public static readonly NSString LaunchOptionsLocalNotificationKey = new NSString ("UIApplicationLaunchOptionsLocalNotificationKey");
		public static readonly NSString LaunchOptionsRemoteNotificationKey = new NSString ("UIApplicationLaunchOptionsRemoteNotificationKey");
		public static readonly NSString LaunchOptionsUrlKey = new NSString ("UIApplicationLaunchOptionsURLKey");
		public static readonly NSString OpenSettingsUrlString = new NSString ("app-settings:");
		public static readonly NSString DidBecomeActiveNotification = new NSString ("UIApplicationDidBecomeActiveNotification");
		public static readonly NSString WillResignActiveNotification = new NSString ("UIApplicationWillResignActiveNotification");
		public static readonly NSString DidEnterBackgroundNotification = new NSString ("UIApplicationDidEnterBackgroundNotification");
		public static readonly NSString WillEnterForegroundNotification = new NSString ("UIApplicationWillEnterForegroundNotification");
		public static readonly NSString WillTerminateNotification = new NSString ("UIApplicationWillTerminateNotification");
		public static readonly NSString DidReceiveMemoryWarningNotification = new NSString ("UIApplicationDidReceiveMemoryWarningNotification");
		public static readonly NSString KeyboardWillShowNotification = new NSString ("UIKeyboardWillShowNotification");
		public static readonly NSString KeyboardWillHideNotification = new NSString ("UIKeyboardWillHideNotification");
		public static readonly nint BackgroundTaskInvalid = 0;
		public static double BackgroundFetchIntervalMinimum => 0;

		public NSObject WeakDelegate { get; set; }

		public IUIApplicationDelegate Delegate { get => WeakDelegate as IUIApplicationDelegate; set => WeakDelegate = value as NSObject; }

		public virtual UIApplicationState ApplicationState { get; internal set; } = UIApplicationState.Inactive;

		public virtual UIWindow KeyWindow => keyWindow;

		public virtual UIWindow [] Windows => windows.ToArray ();

		/// <summary>
		/// In this stub ConnectedScenes is always an empty set, even while a window scene is in
		/// use; UIKit lists the scenes that are connected.
		/// </summary>
		public virtual NSSet<UIScene> ConnectedScenes => new NSSet<UIScene> ();

		public virtual nint ApplicationIconBadgeNumber { get => badge; set => badge = value; }

		public virtual bool NetworkActivityIndicatorVisible { get; set; }

		public virtual bool IdleTimerDisabled { get; set; }

		public virtual bool IsRegisteredForRemoteNotifications { get; private set; }

		public virtual UIStatusBarStyle StatusBarStyle { get; set; }

		public virtual bool StatusBarHidden { get; set; }

		/// <summary>
		/// In this stub the frame stays 47 points tall even when StatusBarHidden is set; UIKit
		/// reports a zero rect for a hidden status bar.
		/// </summary>
		public virtual CGRect StatusBarFrame => new CGRect (0, 0, UIScreen.MainScreen.Bounds.Width, 47);

		public virtual UIUserInterfaceLayoutDirection UserInterfaceLayoutDirection => UIUserInterfaceLayoutDirection.LeftToRight;

		/// <summary>
		/// This stub always gives double.MaxValue, also in the background, where UIKit reports a
		/// finite time.
		/// </summary>
		public virtual double BackgroundTimeRemaining => double.MaxValue;

		public virtual void SetStatusBarStyle (UIStatusBarStyle statusBarStyle, bool animated) => StatusBarStyle = statusBarStyle;

		public virtual void SetStatusBarHidden (bool hidden, bool animated) => StatusBarHidden = hidden;

		internal void AddWindow (UIWindow window)
		{
			if (!windows.Contains (window))
				windows.Add (window);
		}

		internal void MakeKey (UIWindow window)
		{
			AddWindow (window);
			keyWindow = window;
			DeviceScreen.Invalidate ();
		}

		// Remote notifications: this device has no push service, so registration fails as it
		// does on a simulator without one.
		public virtual void RegisterForRemoteNotifications ()
		{
			MainLoop.Post (() => {
				// Only a delegate deriving from UIApplicationDelegate hears of the failure; one
				// that only implements IUIApplicationDelegate gets no call, unlike UIKit.
				// IsRegisteredForRemoteNotifications never becomes true.
				if (WeakDelegate is UIApplicationDelegate d)
					d.FailedToRegisterForRemoteNotifications (this, new NSError (new NSString ("NSCocoaErrorDomain"), 3010, NSDictionary.FromObjectAndKey (new NSString ("remote notifications are not supported on this device"), NSError.LocalizedDescriptionKey)));
			});
		}

		public virtual void UnregisterForRemoteNotifications () => IsRegisteredForRemoteNotifications = false;

		public virtual void RegisterUserNotificationSettings (UIUserNotificationSettings notificationSettings) { }

		public virtual void SetMinimumBackgroundFetchInterval (double minimumBackgroundFetchInterval) { }

		/// <summary>
		/// In this stub every background task gets identifier 1 and its expiration handler is never
		/// run; UIKit hands out a distinct identifier for each task.
		/// </summary>
		public virtual nint BeginBackgroundTask (Action backgroundTimeExpired) => 1;

		public virtual nint BeginBackgroundTask (string taskName, Action expirationHandler) => 1;

		public virtual void EndBackgroundTask (nint taskId) { }

		/// <summary>
		/// Both calls do nothing here, so taps keep arriving; UIKit stops delivering touch events
		/// until the matching End call.
		/// </summary>
		public virtual void BeginIgnoringInteractionEvents () { }

		public virtual void EndIgnoringInteractionEvents () { }

		public virtual bool SendAction (Selector action, NSObject target, NSObject sender, UIEvent forEvent)
		{
			// UIKit sends an action with a null target up the responder chain from the first
			// responder. This stub does that only for resignFirstResponder and otherwise returns
			// false.
			if (action?.Name == "resignFirstResponder") {
				UIResponder.FirstResponder?.ResignFirstResponder ();
				return true;
			}
			target?.PerformSelector (action, sender);
			return target is not null;
		}

		// URLs the app opens go to the device's other apps; here they are written out, and
		// the app-settings URL is answered as the settings app would be opened.
		public virtual bool CanOpenUrl (NSUrl url) => url is not null && url.Scheme is string s && (s == "http" || s == "https" || s == "mailto" || s == "tel" || s == "sms" || s == "app-settings" || s == "maps");

		public virtual bool OpenUrl (NSUrl url)
		{
			if (!CanOpenUrl (url))
				return false;
			DeviceScreen.Notice ("open url " + url.AbsoluteString);
			return true;
		}

		public virtual void OpenUrl (NSUrl url, NSDictionary options, Action<bool> completion)
		{
			var ok = OpenUrl (url);
			if (completion is not null)
				MainLoop.Post (() => completion (ok));
		}

		public virtual void OpenUrl (NSUrl url, UIApplicationOpenUrlOptions options, Action<bool> completion) => OpenUrl (url, options?.Dictionary, completion);

		public virtual Task<bool> OpenUrlAsync (NSUrl url, UIApplicationOpenUrlOptions options)
		{
			var tcs = new TaskCompletionSource<bool> ();
			OpenUrl (url, options, ok => tcs.TrySetResult (ok));
			return tcs.Task;
		}

		public static void EnsureUIThread ()
		{
			if (!MainLoop.IsMainThread)
				throw new UIKitThreadAccessException ();
		}

		public static void Main (string [] args) => Main (args, (Type) null, null);

		public static void Main (string [] args, string principalClassName, string delegateClassName) =>
			Main (args, principalClassName is null ? null : NibLoader.FindClass (principalClassName), delegateClassName is null ? null : NibLoader.FindClass (delegateClassName));

		// The device's part: make the application and its delegate, launch, then run the main
		// loop until the process is stopped (or for IOS_STANDIN_SECONDS seconds when set).
		public static void Main (string [] args, Type principalClass, Type delegateClass)
		{
			var app = principalClass is null ? new UIApplication () : (UIApplication) Activator.CreateInstance (principalClass, true);
			SharedApplication = app;
			if (delegateClass is not null)
				app.WeakDelegate = (NSObject) NibLoader.CreateObject (delegateClass);
			MainLoop.Post (() => Launch (app));
			DeviceScreen.Start ();
			DateTime? deadline = null;
			var seconds = Environment.GetEnvironmentVariable ("IOS_STANDIN_SECONDS");
			if (double.TryParse (seconds, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var s) && s > 0)
				deadline = DateTime.UtcNow.AddSeconds (s);
			MainLoop.Run (deadline);
			app.ApplicationState = UIApplicationState.Background;
			if (app.WeakDelegate is UIApplicationDelegate d)
				d.WillTerminate (app);
			else
				app.Delegate?.WillTerminate (app);
			NSNotificationCenter.DefaultCenter.PostNotificationName (WillTerminateNotification, app);
			DeviceScreen.Stop ();
		}

		static void Launch (UIApplication app)
		{
			var options = new NSDictionary ();
			if (app.WeakDelegate is UIApplicationDelegate d) {
				d.WillFinishLaunching (app, options);
				d.FinishedLaunching (app, options);
			} else {
				app.Delegate?.FinishedLaunching (app, options);
			}
			// A window the delegate made but did not show is shown as the device would.
			var window = app.keyWindow ?? (app.WeakDelegate as UIApplicationDelegate)?.Window;
			if (window is not null && app.keyWindow is null)
				window.MakeKeyAndVisible ();
			app.ApplicationState = UIApplicationState.Active;
			if (app.WeakDelegate is UIApplicationDelegate ad)
				ad.OnActivated (app);
			else
				app.Delegate?.OnActivated (app);
			NSNotificationCenter.DefaultCenter.PostNotificationName (DidBecomeActiveNotification, app);
			DeviceScreen.Invalidate ();
		}

		// The app going to the background and back, from the device's "background" and
		// "foreground" commands.
		internal void EnterBackground ()
		{
			// As with launch, only a UIApplicationDelegate subclass is called, and no scene
			// delegate is told; UIKit also calls scene delegates for apps that use scenes.
			var d = WeakDelegate as UIApplicationDelegate;
			ApplicationState = UIApplicationState.Inactive;
			d?.OnResignActivation (this);
			NSNotificationCenter.DefaultCenter.PostNotificationName (WillResignActiveNotification, this);
			ApplicationState = UIApplicationState.Background;
			d?.DidEnterBackground (this);
			NSNotificationCenter.DefaultCenter.PostNotificationName (DidEnterBackgroundNotification, this);
		}

		internal void EnterForeground ()
		{
			var d = WeakDelegate as UIApplicationDelegate;
			ApplicationState = UIApplicationState.Inactive;
			d?.WillEnterForeground (this);
			NSNotificationCenter.DefaultCenter.PostNotificationName (WillEnterForegroundNotification, this);
			ApplicationState = UIApplicationState.Active;
			d?.OnActivated (this);
			NSNotificationCenter.DefaultCenter.PostNotificationName (DidBecomeActiveNotification, this);
		}

		public static class Notifications
		{
			public static NSObject ObserveWillEnterForeground (EventHandler<NSNotificationEventArgs> handler) =>
				NSNotificationCenter.DefaultCenter.AddObserver (WillEnterForegroundNotification, n => handler (null, new NSNotificationEventArgs (n)));

			public static NSObject ObserveDidEnterBackground (EventHandler<NSNotificationEventArgs> handler) =>
				NSNotificationCenter.DefaultCenter.AddObserver (DidEnterBackgroundNotification, n => handler (null, new NSNotificationEventArgs (n)));

			public static NSObject ObserveDidBecomeActive (EventHandler<NSNotificationEventArgs> handler) =>
				NSNotificationCenter.DefaultCenter.AddObserver (DidBecomeActiveNotification, n => handler (null, new NSNotificationEventArgs (n)));

			public static NSObject ObserveWillResignActive (EventHandler<NSNotificationEventArgs> handler) =>
				NSNotificationCenter.DefaultCenter.AddObserver (WillResignActiveNotification, n => handler (null, new NSNotificationEventArgs (n)));

			public static NSObject ObserveWillTerminate (EventHandler<NSNotificationEventArgs> handler) =>
				NSNotificationCenter.DefaultCenter.AddObserver (WillTerminateNotification, n => handler (null, new NSNotificationEventArgs (n)));
		}
	}

	public enum UIUserInterfaceLayoutDirection : long { LeftToRight, RightToLeft }

	public class UIUserNotificationSettings : NSObject { }

	public class UIKitThreadAccessException : Exception
	{
		public UIKitThreadAccessException () : base ("UIKit Consistency error: you are calling a UIKit method that can only be invoked from the UI thread.") { }
	}

	[Register ("UIWindow", true)]
	public class UIWindow : UIView
	{
		UIViewController root;
		readonly List<UIViewController> presentedStack = new List<UIViewController> ();

		public UIWindow () : this (UIScreen.MainScreen.Bounds) { }
		public UIWindow (CGRect frame) : base (frame) { UIApplication.SharedApplication?.AddWindow (this); }
		public UIWindow (UIWindowScene windowScene) : this (UIScreen.MainScreen.Bounds) { WindowScene = windowScene; }
		public UIWindow (NSCoder coder) : base (coder) { }
		protected UIWindow (NSObjectFlag t) : base (t) { }
		protected internal UIWindow (NativeHandle handle) : base (handle) { }

		public virtual UIWindowScene WindowScene { get; set; }
		public virtual UIScreen Screen { get; set; } = UIScreen.MainScreen;
		public virtual NFloat WindowLevel { get; set; }
		public virtual bool IsKeyWindow => UIApplication.SharedApplication?.KeyWindow == this;

		internal bool IsVisible { get; private set; }

		public virtual UIViewController RootViewController {
			get => root;
			set {
				var old = root;
				if (old == value)
					return;
				if (old is not null && IsVisible)
					old.BeginAppearanceTransition (false, false);
				if (old is not null && old.IsViewLoaded)
					old.View.RemoveFromSuperview ();
				root = value;
				if (value is not null) {
					var v = value.View;
					v.Frame = Bounds;
					InsertSubview (v, 0);
					if (IsVisible)
						value.BeginAppearanceTransition (true, false);
				}
				if (old is not null && IsVisible)
					old.EndAppearanceTransition ();
				if (value is not null && IsVisible)
					value.EndAppearanceTransition ();
				DeviceScreen.Invalidate ();
			}
		}

		public virtual void MakeKeyAndVisible ()
		{
			MakeKeyWindow ();
			if (IsVisible)
				return;
			IsVisible = true;
			Hidden = false;
			root?.Appear (false);
		}

		public virtual void MakeKeyWindow () => UIApplication.SharedApplication?.MakeKey (this);

		public virtual void BecomeKeyWindow () { }

		public virtual void ResignKeyWindow () { }

		// Presented controllers are shown over the root, topmost last.
		internal IReadOnlyList<UIViewController> Presented => presentedStack;

		internal void ShowPresented (UIViewController vc)
		{
			presentedStack.Remove (vc);
			presentedStack.Add (vc);
			var v = vc.View;
			v.Frame = Bounds;
			AddSubview (v);
		}

		internal void HidePresented (UIViewController vc)
		{
			presentedStack.Remove (vc);
			if (vc.IsViewLoaded && vc.View.Superview == this)
				vc.View.RemoveFromSuperview ();
		}
	}

	[Register ("UIScreen", true)]
	public class UIScreen : NSObject
	{
		UIScreen () { }

		public static UIScreen MainScreen { get; } = new UIScreen ();

		public static UIScreen [] Screens => new [] { MainScreen };

		// An iPhone-sized screen.
		public virtual CGRect Bounds => new CGRect (0, 0, 390, 844);
		public virtual CGRect ApplicationFrame => Bounds;
		public virtual CGRect NativeBounds => new CGRect (0, 0, 1170, 2532);
		public virtual NFloat Scale => 3;
		public virtual NFloat NativeScale => 3;
		public virtual NFloat Brightness { get; set; } = 0.5f;
		public virtual UITraitCollection TraitCollection => UITraitCollection.CurrentTraitCollection;
	}

	public enum UIDeviceOrientation : long { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum UIDeviceBatteryState : long { Unknown, Unplugged, Charging, Full }

	[Register ("UIDevice", true)]
	public class UIDevice : NSObject
	{
		UIDevice () { }

		public static UIDevice CurrentDevice { get; } = new UIDevice ();

		public virtual string SystemVersion => "17.5";
		public virtual string SystemName => "iOS";
		public virtual string Model => "iPhone";
		public virtual string LocalizedModel => "iPhone";
		public virtual string Name => Environment.MachineName;
		public virtual UIUserInterfaceIdiom UserInterfaceIdiom => UIUserInterfaceIdiom.Phone;
		/// <summary>
		/// In this stub a new identifier is made each run; UIKit keeps it the same across launches
		/// for apps from the same vendor.
		/// </summary>
		public virtual NSUuid IdentifierForVendor { get; } = new NSUuid ();
		public virtual UIDeviceOrientation Orientation => UIDeviceOrientation.Portrait;
		public virtual bool BatteryMonitoringEnabled { get; set; }
		/// <summary>
		/// Here the level is always -1, as if monitoring were off, even when
		/// BatteryMonitoringEnabled is set; UIKit then reports a level from 0 to 1.
		/// </summary>
		public virtual float BatteryLevel => -1;
		public virtual UIDeviceBatteryState BatteryState => UIDeviceBatteryState.Unknown;
		public virtual bool ProximityMonitoringEnabled { get; set; }
		public virtual bool MultitaskingSupported => true;

		public bool CheckSystemVersion (int major, int minor)
		{
			var v = Version.Parse (SystemVersion);
			return v.Major > major || (v.Major == major && v.Minor >= minor);
		}

		public virtual void BeginGeneratingDeviceOrientationNotifications () { }
		public virtual void EndGeneratingDeviceOrientationNotifications () { }
	}

	public enum UIContentSizeCategory { ExtraSmall, Small, Medium, Large, ExtraLarge, ExtraExtraLarge, ExtraExtraExtraLarge, Unspecified }

	[Register ("UITraitCollection", true)]
	public class UITraitCollection : NSObject
	{
		UITraitCollection () { }

		public static UITraitCollection CurrentTraitCollection { get; } = new UITraitCollection ();

		/// <summary>
		/// In this stub the style is ignored and the shared Light collection is returned; UIKit
		/// returns a collection carrying the requested style.
		/// </summary>
		public static UITraitCollection FromUserInterfaceStyle (UIUserInterfaceStyle style) => CurrentTraitCollection;

		public virtual UIUserInterfaceStyle UserInterfaceStyle => UIUserInterfaceStyle.Light;
		public virtual UIUserInterfaceSizeClass HorizontalSizeClass => UIUserInterfaceSizeClass.Compact;
		public virtual UIUserInterfaceSizeClass VerticalSizeClass => UIUserInterfaceSizeClass.Regular;
		public virtual UIUserInterfaceIdiom UserInterfaceIdiom => UIUserInterfaceIdiom.Phone;
		public virtual NFloat DisplayScale => 3;
		public virtual UIContentSizeCategory PreferredContentSizeCategory => UIContentSizeCategory.Large;

		public virtual bool HasDifferentColorAppearanceComparedTo (UITraitCollection traitCollection) => false;
	}

	// Scenes: the device runs one window scene.
	[Register ("UIScene", true)]
	public class UIScene : UIResponder
	{
		public UIScene () { }
		protected internal UIScene (NativeHandle handle) : base (handle) { }

		public virtual UISceneSession Session { get; internal set; }
		public virtual UISceneActivationState ActivationState { get; internal set; }
		public virtual string Title { get; set; }
		public NSObject WeakDelegate { get; set; }
		public IUISceneDelegate Delegate { get => WeakDelegate as IUISceneDelegate; set => WeakDelegate = value as NSObject; }
	}

	public enum UISceneActivationState : long { Unattached = -1, ForegroundActive, ForegroundInactive, Background }

	[Register ("UIWindowScene", true)]
	public class UIWindowScene : UIScene
	{
		public virtual UIWindow [] Windows => UIApplication.SharedApplication?.Windows ?? Array.Empty<UIWindow> ();
		public virtual UIScreen Screen => UIScreen.MainScreen;
		public virtual UITraitCollection TraitCollection => UITraitCollection.CurrentTraitCollection;
		public virtual UIWindow KeyWindow => UIApplication.SharedApplication?.KeyWindow;
	}

	[Register ("UISceneSession", true)]
	public class UISceneSession : NSObject
	{
		public virtual string PersistentIdentifier { get; } = Guid.NewGuid ().ToString ();
		public virtual NSString Role { get; internal set; } = new NSString ("UIWindowSceneSessionRoleApplication");
		public virtual UISceneConfiguration Configuration { get; internal set; }
		public virtual UIScene Scene { get; internal set; }
		public virtual NSDictionary<NSString, NSObject> UserInfo { get; set; }
	}

	[Register ("UISceneConnectionOptions", true)]
	public class UISceneConnectionOptions : NSObject
	{
		public virtual NSSet<UIOpenUrlContext> UrlContexts => new NSSet<UIOpenUrlContext> ();
		public virtual NSSet<NSUserActivity> UserActivities => new NSSet<NSUserActivity> ();
		public virtual string SourceApplication => null;
	}

	public class UIOpenUrlContext : NSObject
	{
		public NSUrl Url { get; set; }
	}

	[Register ("UISceneConfiguration", true)]
	public class UISceneConfiguration : NSObject
	{
		public UISceneConfiguration (string name, NSString sessionRole)
		{
			Name = name;
			Role = sessionRole;
		}

		public string Name { get; }
		public NSString Role { get; }
		public Class DelegateType { get; set; }
		public Class SceneType { get; set; }
		public UIStoryboard Storyboard { get; set; }
	}

	public interface IUISceneDelegate : INativeObject
	{
		[Export ("scene:willConnectToSession:options:")]
		void WillConnect (UIScene scene, UISceneSession session, UISceneConnectionOptions connectionOptions) { }
		[Export ("sceneDidDisconnect:")]
		void DidDisconnect (UIScene scene) { }
		[Export ("sceneDidBecomeActive:")]
		void DidBecomeActive (UIScene scene) { }
		[Export ("sceneWillResignActive:")]
		void WillResignActive (UIScene scene) { }
		[Export ("sceneWillEnterForeground:")]
		void WillEnterForeground (UIScene scene) { }
		[Export ("sceneDidEnterBackground:")]
		void DidEnterBackground (UIScene scene) { }
	}

	public interface IUIWindowSceneDelegate : IUISceneDelegate
	{
		[Export ("window")]
		UIWindow Window { get => null; set { } }
	}
}

namespace Foundation
{
	[Register ("NSSet", true)]
	public sealed class NSSet<TKey> : NSSet, IEnumerable<TKey> where TKey : class, ObjCRuntime.INativeObject
	{
		public NSSet () { }
		public NSSet (params TKey [] objs) : base (Array.ConvertAll (objs, o => (NSObject) (object) o)) { }

		public new IEnumerator<TKey> GetEnumerator () => items.OfType<TKey> ().GetEnumerator ();

		public TKey [] ToArray () => items.OfType<TKey> ().ToArray ();

		public new TKey AnyObject => items.OfType<TKey> ().FirstOrDefault ();
	}
}
