// Stand-in for UserNotifications: the notification center keeps pending requests and, when a
// calendar or interval trigger comes due on the main loop, shows it on the device screen and,
// while the app is active, delivers it to its delegate (WillPresentNotification); it stays among
// the delivered ones (one per identifier), as one that came due while the app was closed does.
// Asked for permission, the user allows; the answer and the pending and delivered requests (their
// texts and triggers) are kept with the device's data from one launch to the next.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Foundation;
using ObjCRuntime;
using UIKit;

namespace UserNotifications
{
	[Flags]
	public enum UNAuthorizationOptions : ulong { None = 0, Badge = 1, Sound = 2, Alert = 4, CarPlay = 8, CriticalAlert = 16, ProvidesAppNotificationSettings = 32, Provisional = 64 }

	[Flags]
	public enum UNNotificationPresentationOptions : ulong { None = 0, Badge = 1, Sound = 2, Alert = 4, List = 8, Banner = 16 }

	public enum UNAuthorizationStatus : long { NotDetermined, Denied, Authorized, Provisional, Ephemeral }

	public class UNNotificationSound : NSObject
	{
		UNNotificationSound (string name) { Name = name; }
		public string Name { get; }
		public static UNNotificationSound Default => new UNNotificationSound ("default");
		public static UNNotificationSound GetSound (string name) => new UNNotificationSound (name);
	}

	public class UNNotificationContent : NSObject
	{
		public virtual string Title { get; set; } = "";
		public virtual string Subtitle { get; set; } = "";
		public virtual string Body { get; set; } = "";
		public virtual NSNumber Badge { get; set; }
		public virtual UNNotificationSound Sound { get; set; }
		public virtual NSDictionary UserInfo { get; set; } = new NSDictionary ();
		public virtual string CategoryIdentifier { get; set; } = "";
		public virtual string ThreadIdentifier { get; set; } = "";
	}

	public class UNMutableNotificationContent : UNNotificationContent
	{
		public UNMutableNotificationContent () { }
	}

	public abstract class UNNotificationTrigger : NSObject
	{
		public bool Repeats { get; protected set; }
		internal abstract DateTime? NextFire (DateTime after);
	}

	public class UNTimeIntervalNotificationTrigger : UNNotificationTrigger
	{
		public double TimeInterval { get; private set; }
		internal DateTime created = DateTime.Now;

		/// <summary>
		/// No argument check here, unlike iOS, which throws for an interval that is not positive
		/// and for a repeating interval under 60 seconds.
		/// </summary>
		public static UNTimeIntervalNotificationTrigger CreateTrigger (double timeInterval, bool repeats) =>
			new UNTimeIntervalNotificationTrigger { TimeInterval = timeInterval, Repeats = repeats };

		public NSDate NextTriggerDate => NextFire (DateTime.Now) is DateTime d ? (NSDate) d : null;

		internal override DateTime? NextFire (DateTime after)
		{
			var next = created.AddSeconds (TimeInterval);
			while (Repeats && next <= after)
				next = next.AddSeconds (TimeInterval);
			return next > after ? next : null;
		}
	}

	public class UNCalendarNotificationTrigger : UNNotificationTrigger
	{
		public NSDateComponents DateComponents { get; private set; }

		public static UNCalendarNotificationTrigger CreateTrigger (NSDateComponents dateComponents, bool repeats) =>
			new UNCalendarNotificationTrigger { DateComponents = dateComponents, Repeats = repeats };

		public NSDate NextTriggerDate => NextFire (DateTime.Now) is DateTime d ? (NSDate) d : null;

		// The first moment after the given one whose set components match.
		internal override DateTime? NextFire (DateTime after)
		{
			var c = DateComponents;
			if (c is null)
				return null;
			bool set (nint v) => v != NSDateComponents.Undefined;
			var candidate = new DateTime (after.Year, after.Month, after.Day, after.Hour, after.Minute, 0, DateTimeKind.Local).AddMinutes (1);
			if (set (c.Second))
				candidate = candidate.AddSeconds ((int) c.Second);
			for (int i = 0; i < 60 * 24 * 366 * 2; i++, candidate = candidate.AddMinutes (1)) {
				if (set (c.Year) && candidate.Year != c.Year) { if (candidate.Year > c.Year) return null; continue; }
				if (set (c.Month) && candidate.Month != c.Month) { candidate = candidate.AddMinutes (-1).Date.AddDays (1).AddMinutes (-1); continue; }
				if (set (c.Day) && candidate.Day != c.Day) { candidate = candidate.Date.AddDays (1).AddMinutes (-1); continue; }
				if (set (c.Weekday) && (int) candidate.DayOfWeek + 1 != c.Weekday) { candidate = candidate.Date.AddDays (1).AddMinutes (-1); continue; }
				if (set (c.Hour) && candidate.Hour != c.Hour) { candidate = candidate.AddMinutes (59 - candidate.Minute); continue; }
				if (set (c.Minute) && candidate.Minute != c.Minute)
					continue;
				return candidate;
			}
			return null;
		}
	}

	public class UNNotificationRequest : NSObject
	{
		public string Identifier { get; private set; }
		public UNNotificationContent Content { get; private set; }
		public UNNotificationTrigger Trigger { get; private set; }

		public static UNNotificationRequest FromIdentifier (string identifier, UNNotificationContent content, UNNotificationTrigger trigger) =>
			new UNNotificationRequest { Identifier = identifier, Content = content, Trigger = trigger };
	}

	public class UNNotification : NSObject
	{
		internal UNNotification (UNNotificationRequest request, DateTime? date = null) { Request = request; Date = (NSDate) (date ?? DateTime.Now); }
		public UNNotificationRequest Request { get; }
		public NSDate Date { get; }
	}

	public class UNNotificationResponse : NSObject
	{
		internal UNNotificationResponse (UNNotification notification, string actionIdentifier) { Notification = notification; ActionIdentifier = actionIdentifier; }
		public UNNotification Notification { get; }
		public string ActionIdentifier { get; }
		public bool IsDefaultAction => ActionIdentifier == "com.apple.UNNotificationDefaultActionIdentifier";
	}

	public class UNNotificationSettings : NSObject
	{
		public UNAuthorizationStatus AuthorizationStatus { get; internal set; }
		public UNNotificationSetting AlertSetting { get; internal set; }
		public UNNotificationSetting SoundSetting { get; internal set; }
		public UNNotificationSetting BadgeSetting { get; internal set; }
	}

	public enum UNNotificationSetting : long { NotSupported, Disabled, Enabled }

	public class UNNotificationCategory : NSObject { }

	public interface IUNUserNotificationCenterDelegate : INativeObject
	{
		[Export ("userNotificationCenter:willPresentNotification:withCompletionHandler:")]
		void WillPresentNotification (UNUserNotificationCenter center, UNNotification notification, Action<UNNotificationPresentationOptions> completionHandler) => completionHandler (UNNotificationPresentationOptions.None);
		[Export ("userNotificationCenter:didReceiveNotificationResponse:withCompletionHandler:")]
		void DidReceiveNotificationResponse (UNUserNotificationCenter center, UNNotificationResponse response, Action completionHandler) => completionHandler ();
	}

	public class UNUserNotificationCenterDelegate : NSObject, IUNUserNotificationCenterDelegate
	{
		public virtual void WillPresentNotification (UNUserNotificationCenter center, UNNotification notification, Action<UNNotificationPresentationOptions> completionHandler) => completionHandler (UNNotificationPresentationOptions.None);
		public virtual void DidReceiveNotificationResponse (UNUserNotificationCenter center, UNNotificationResponse response, Action completionHandler) => completionHandler ();
	}

	public class UNUserNotificationCenter : NSObject
	{
		readonly Dictionary<string, (UNNotificationRequest request, object timer)> pending = new Dictionary<string, (UNNotificationRequest, object)> ();
		readonly List<UNNotification> delivered = new List<UNNotification> ();
		UNAuthorizationStatus status = UNAuthorizationStatus.NotDetermined;

		// The device keeps the user's answer for the app from one launch to the next.
		static string AnswerFile {
			get {
				var dir = Environment.GetEnvironmentVariable ("IOS_STANDIN_DATA")
					?? System.IO.Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "ios-standin", NSBundle.MainBundle.BundleIdentifier);
				System.IO.Directory.CreateDirectory (dir);
				return System.IO.Path.Combine (dir, "notifications.authorization");
			}
		}

		static string PendingFile => System.IO.Path.Combine (System.IO.Path.GetDirectoryName (AnswerFile), "notifications.pending.json");

		static string DeliveredFile => System.IO.Path.Combine (System.IO.Path.GetDirectoryName (AnswerFile), "notifications.delivered.json");

		static List<Dictionary<string, string>> Read (string file) =>
			System.IO.File.Exists (file) ? System.Text.Json.JsonSerializer.Deserialize<List<Dictionary<string, string>>> (System.IO.File.ReadAllText (file)) ?? new () : new ();

		UNUserNotificationCenter ()
		{
			if (System.IO.File.Exists (AnswerFile) && Enum.TryParse (System.IO.File.ReadAllText (AnswerFile).Trim (), out UNAuthorizationStatus kept))
				status = kept;
			foreach (var e in Read (DeliveredFile))
				delivered.Add (new UNNotification (FromEntry (e), DateTime.Parse (e ["date"], System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind)));
			var saved = System.IO.File.GetLastWriteTime (PendingFile);
			foreach (var e in Read (PendingFile)) {
				var request = FromEntry (e);
				// One that came due while the app was closed was shown by the system then, not now.
				if (request.Trigger?.NextFire (DateTime.Now) is null) {
					delivered.RemoveAll (n => n.Request.Identifier == request.Identifier);
					delivered.Add (new UNNotification (request, request.Trigger?.NextFire (saved)));
				} else
					pending [request.Identifier] = (request, Schedule (request));
			}
			SavePending ();
			SaveDelivered ();
		}

		static UNNotificationRequest FromEntry (Dictionary<string, string> e)
		{
			var content = new UNMutableNotificationContent { Title = e ["title"], Subtitle = e ["subtitle"], Body = e ["body"] };
			UNNotificationTrigger trigger = null;
			if (e.TryGetValue ("interval", out var interval))
						{
				var t = UNTimeIntervalNotificationTrigger.CreateTrigger (double.Parse (interval, System.Globalization.CultureInfo.InvariantCulture), e ["repeats"] == "True");
				t.created = DateTime.Parse (e ["created"], System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind);
				trigger = t;
			}
			else if (e.TryGetValue ("calendar", out var calendar)) {
				var c = new NSDateComponents ();
				var v = calendar.Split (',').Select (long.Parse).ToArray ();
				(c.Year, c.Month, c.Day, c.Hour, c.Minute, c.Second, c.Weekday) = ((nint) v [0], (nint) v [1], (nint) v [2], (nint) v [3], (nint) v [4], (nint) v [5], (nint) v [6]);
				trigger = UNCalendarNotificationTrigger.CreateTrigger (c, e ["repeats"] == "True");
			}
			return UNNotificationRequest.FromIdentifier (e ["id"], content, trigger);
		}

		// Called with the pending list locked.
		void SavePending ()
		{
			System.IO.File.WriteAllText (PendingFile, System.Text.Json.JsonSerializer.Serialize (pending.Values.Select (p => ToEntry (p.request)).ToList ()));
		}

		// Called with the delivered list locked.
		void SaveDelivered () =>
			System.IO.File.WriteAllText (DeliveredFile, System.Text.Json.JsonSerializer.Serialize (delivered.Select (n => {
				var e = ToEntry (n.Request);
				e ["date"] = ((DateTime) n.Date).ToString ("O", System.Globalization.CultureInfo.InvariantCulture);
				return e;
			}).ToList ()));

		static Dictionary<string, string> ToEntry (UNNotificationRequest r)
		{
			// Only the identifier, texts, repeat flag and trigger are saved, so after a relaunch a
			// request has lost its badge, sound, user info and category and thread identifiers,
			// which iOS keeps.
			var e = new Dictionary<string, string> { ["id"] = r.Identifier, ["title"] = r.Content?.Title, ["subtitle"] = r.Content?.Subtitle, ["body"] = r.Content?.Body, ["repeats"] = (r.Trigger?.Repeats == true).ToString () };
			if (r.Trigger is UNTimeIntervalNotificationTrigger i) {
				e ["interval"] = i.TimeInterval.ToString ("R", System.Globalization.CultureInfo.InvariantCulture);
				e ["created"] = i.created.ToString ("O", System.Globalization.CultureInfo.InvariantCulture);
			} else if (r.Trigger is UNCalendarNotificationTrigger t && t.DateComponents is NSDateComponents c)
				e ["calendar"] = string.Join (",", new [] { c.Year, c.Month, c.Day, c.Hour, c.Minute, c.Second, c.Weekday }.Select (n => ((long) n).ToString (System.Globalization.CultureInfo.InvariantCulture)));
			return e;
		}

		public static UNUserNotificationCenter Current { get; } = new UNUserNotificationCenter ();

		public NSObject WeakDelegate { get; set; }

		public IUNUserNotificationCenterDelegate Delegate { get => WeakDelegate as IUNUserNotificationCenterDelegate; set => WeakDelegate = value as NSObject; }

		// The user of this device allows notifications when asked.
		public void RequestAuthorization (UNAuthorizationOptions options, Action<bool, NSError> completionHandler)
		{
			// The options are ignored and the status always becomes Authorized, even over a Denied
			// one kept from an earlier launch; iOS asks the user only once and afterwards reports
			// the kept answer.
			status = UNAuthorizationStatus.Authorized;
			System.IO.File.WriteAllText (AnswerFile, status.ToString ());
			MainLoop.Post (() => completionHandler?.Invoke (true, null));
		}

		public Task<Tuple<bool, NSError>> RequestAuthorizationAsync (UNAuthorizationOptions options)
		{
			var tcs = new TaskCompletionSource<Tuple<bool, NSError>> ();
			RequestAuthorization (options, (ok, e) => tcs.TrySetResult (Tuple.Create (ok, e)));
			return tcs.Task;
		}

		public void GetNotificationSettings (Action<UNNotificationSettings> completionHandler)
		{
			// Alert, sound and badge all follow the status alone, whatever options were requested,
			// while iOS reports each by what was asked and what the user turned on.
			var s = status == UNAuthorizationStatus.Authorized ? UNNotificationSetting.Enabled : UNNotificationSetting.Disabled;
			var settings = new UNNotificationSettings { AuthorizationStatus = status, AlertSetting = s, SoundSetting = s, BadgeSetting = s };
			MainLoop.Post (() => completionHandler?.Invoke (settings));
		}

		public Task<UNNotificationSettings> GetNotificationSettingsAsync ()
		{
			var tcs = new TaskCompletionSource<UNNotificationSettings> ();
			GetNotificationSettings (s => tcs.TrySetResult (s));
			return tcs.Task;
		}

		/// <summary>
		/// Categories are discarded, so their actions never exist here, unlike iOS, which registers
		/// them for the app.
		/// </summary>
		public void SetNotificationCategories (NSSet<UNNotificationCategory> categories) { }

		public void AddNotificationRequest (UNNotificationRequest request, Action<NSError> completionHandler)
		{
			lock (pending) {
				if (pending.TryGetValue (request.Identifier, out var old))
					MainLoop.Cancel (old.timer);
				// Pending requests have no cap here; iOS keeps at most 64 scheduled local
				// notifications per app.
				pending [request.Identifier] = (request, Schedule (request));
				SavePending ();
			}
			MainLoop.Post (() => completionHandler?.Invoke (null));
		}

		public Task AddNotificationRequestAsync (UNNotificationRequest request)
		{
			var tcs = new TaskCompletionSource<bool> ();
			AddNotificationRequest (request, e => { if (e is null) tcs.TrySetResult (true); else tcs.TrySetException (new NSErrorException (e)); });
			return tcs.Task;
		}

		object Schedule (UNNotificationRequest request)
		{
			var when = request.Trigger?.NextFire (DateTime.Now) ?? DateTime.Now;
			var delay = when - DateTime.Now;
			// A request due more than 24 days ahead gets no timer and stays pending without firing
			// in this run; it fires only if a later launch, through the constructor, comes within
			// 24 days of it, whereas iOS delivers it when due.
			if (delay > TimeSpan.FromDays (24))
				return null;
			return MainLoop.PostDelayed (delay, () => Fire (request));
		}

		void Fire (UNNotificationRequest request)
		{
			lock (pending) {
				if (!pending.ContainsKey (request.Identifier))
					return;
				if (request.Trigger?.Repeats == true)
					pending [request.Identifier] = (request, Schedule (request));
				else
					pending.Remove (request.Identifier);
				SavePending ();
			}
			var notification = new UNNotification (request);
			lock (delivered) {
				delivered.RemoveAll (n => n.Request.Identifier == request.Identifier);
				delivered.Add (notification);
				SaveDelivered ();
			}
			// The screen always shows it and the options the delegate passes to its completion
			// handler are ignored; on iOS a notification arriving while the app is active appears
			// only as those options say.
			DeviceScreen.Notify ("notification: " + request.Content.Title + (string.IsNullOrEmpty (request.Content.Body) ? "" : " - " + request.Content.Body));
			// The delegate hears of it only while the app is in front; otherwise the system alone shows it.
			if (UIApplication.SharedApplication?.ApplicationState == UIApplicationState.Active)
				Delegate?.WillPresentNotification (this, notification, _ => { });
		}

		public void GetPendingNotificationRequests (Action<UNNotificationRequest []> completionHandler)
		{
			UNNotificationRequest [] list;
			lock (pending)
				list = pending.Values.Select (p => p.request).ToArray ();
			MainLoop.Post (() => completionHandler?.Invoke (list));
		}

		public Task<UNNotificationRequest []> GetPendingNotificationRequestsAsync ()
		{
			var tcs = new TaskCompletionSource<UNNotificationRequest []> ();
			GetPendingNotificationRequests (l => tcs.TrySetResult (l));
			return tcs.Task;
		}

		public void RemovePendingNotificationRequests (string [] identifiers)
		{
			lock (pending)
				foreach (var id in identifiers ?? Array.Empty<string> ())
					if (pending.Remove (id, out var p))
						MainLoop.Cancel (p.timer);
			lock (pending)
				SavePending ();
		}

		public void RemoveAllPendingNotificationRequests ()
		{
			lock (pending) {
				foreach (var p in pending.Values)
					MainLoop.Cancel (p.timer);
				pending.Clear ();
				SavePending ();
			}
		}

		public void GetDeliveredNotifications (Action<UNNotification []> completionHandler)
		{
			UNNotification [] list;
			lock (delivered)
				list = delivered.ToArray ();
			MainLoop.Post (() => completionHandler?.Invoke (list));
		}

		public Task<UNNotification []> GetDeliveredNotificationsAsync ()
		{
			var tcs = new TaskCompletionSource<UNNotification []> ();
			GetDeliveredNotifications (l => tcs.TrySetResult (l));
			return tcs.Task;
		}

		public void RemoveDeliveredNotifications (string [] identifiers)
		{
			lock (delivered) {
				delivered.RemoveAll (n => identifiers.Contains (n.Request.Identifier));
				SaveDelivered ();
			}
		}

		public void RemoveAllDeliveredNotifications ()
		{
			lock (delivered) {
				delivered.Clear ();
				SaveDelivered ();
			}
		}
	}
}

namespace Foundation
{
	public class NSErrorEventArgs : EventArgs
	{
		public NSErrorEventArgs (NSError error) { Error = error; }
		public NSError Error { get; set; }
	}

	public class NSErrorException : Exception
	{
		public NSErrorException (NSError error) : base (error?.LocalizedDescription) { Error = error; }
		public NSError Error { get; }
		public nint Code => Error?.Code ?? 0;
		public string Domain => Error?.Domain;
	}
}
