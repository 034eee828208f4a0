// Stand-in for Security's keychain (SecRecord, SecKeyChain: items kept in a file of this
// device's data folder), SafariServices' SFSafariViewController, and Intents/IntentsUI's
// voice-shortcut controllers (Siri is not on this device: adding a shortcut is cancelled).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Foundation;
using ObjCRuntime;
using UIKit;

namespace Security
{
	public enum SecKind { InternetPassword, GenericPassword, Certificate, Key, Identity }
	public enum SecStatusCode { Success = 0, ItemNotFound = -25300, DuplicateItem = -25299, Param = -50, AuthFailed = -25293, UserCanceled = -128 }
	public enum SecAccessible { Invalid = -1, WhenUnlocked, AfterFirstUnlock, Always, WhenUnlockedThisDeviceOnly, AfterFirstUnlockThisDeviceOnly, AlwaysThisDeviceOnly, WhenPasscodeSetThisDeviceOnly }
	public enum SecAuthenticationUI { NotSet = -1, Allow, Fail, Skip }

	[Flags]
	public enum SecAccessControlCreateFlags : long { UserPresence = 1, BiometryAny = 2, BiometryCurrentSet = 8, DevicePasscode = 16, Or = 1 << 14, And = 1 << 15, PrivateKeyUsage = 1 << 30, ApplicationPassword = 1L << 31 }

	public class SecAccessControl : NSObject
	{
		public SecAccessControl (SecAccessible accessible, SecAccessControlCreateFlags flags = 0) { Accessible = accessible; Flags = flags; }
		public SecAccessible Accessible { get; }
		public SecAccessControlCreateFlags Flags { get; }
	}

	public class SecRecord : NSObject
	{
		public SecRecord (SecKind secKind) { SecKind = secKind; }
		public SecRecord () : this (SecKind.GenericPassword) { }

		public SecKind SecKind { get; }
		public string Service { get; set; }
		public string Account { get; set; }
		public string Label { get; set; }
		public string Description { get; set; }
		public string Comment { get; set; }
		public string Generic { get => GenericData?.ToString (); set => GenericData = value is null ? null : NSData.FromString (value); }
		public NSData GenericData { get; set; }
		public NSData ValueData { get; set; }
		public string AccessGroup { get; set; }
		public SecAccessible Accessible { get; set; }
		public SecAccessControl AccessControl { get; set; }
		public bool Synchronizable { get; set; }
		public SecAuthenticationUI AuthenticationUI { get; set; }
		public string UseOperationPrompt { get; set; }
		public object AuthenticationContext { get; set; }

		internal string Key => SecKind + "|" + Service + "|" + Account;

		public SecRecord Clone () => (SecRecord) MemberwiseClone ();
	}

	// The keychain: generic-password items by service and account, kept in a JSON file.
	public static class SecKeyChain
	{
		static readonly object gate = new object ();
		static Dictionary<string, Dictionary<string, string>> items;

		static string FilePath {
			get {
				var dir = Environment.GetEnvironmentVariable ("IOS_STANDIN_DATA")
					?? Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "ios-standin", NSBundle.MainBundle.BundleIdentifier);
				Directory.CreateDirectory (dir);
				return Path.Combine (dir, "keychain.json");
			}
		}

		static Dictionary<string, Dictionary<string, string>> Items {
			get {
				if (items is null) {
					items = File.Exists (FilePath) ? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>> (File.ReadAllText (FilePath)) ?? new () : new ();
				}
				return items;
			}
		}

		static void Save () => File.WriteAllText (FilePath, JsonSerializer.Serialize (Items));

		/// <summary>
		/// Only kind, service, account, label, generic data, value data and accessibility are
		/// written to the file. Description, comment, access group, access control and
		/// synchronizable are lost, so a record read back has them unset.
		/// </summary>
		static Dictionary<string, string> ToEntry (SecRecord r) => new Dictionary<string, string> {
			["kind"] = r.SecKind.ToString (), ["service"] = r.Service, ["account"] = r.Account, ["label"] = r.Label,
			["generic"] = r.GenericData is null ? null : Convert.ToBase64String (r.GenericData.ToArray ()),
			["value"] = r.ValueData is null ? null : Convert.ToBase64String (r.ValueData.ToArray ()),
			["accessible"] = r.Accessible.ToString (),
		};

		static SecRecord FromEntry (Dictionary<string, string> e)
		{
			var r = new SecRecord (Enum.Parse<SecKind> (e ["kind"])) { Service = e ["service"], Account = e ["account"], Label = e.GetValueOrDefault ("label") };
			if (e.GetValueOrDefault ("generic") is string g)
				r.GenericData = NSData.FromArray (Convert.FromBase64String (g));
			if (e.GetValueOrDefault ("value") is string v)
				r.ValueData = NSData.FromArray (Convert.FromBase64String (v));
			if (Enum.TryParse<SecAccessible> (e.GetValueOrDefault ("accessible"), out var a))
				r.Accessible = a;
			return r;
		}

		/// <summary>
		/// Items match on kind, service, account and label only, with a null field matching
		/// anything. Other query fields, such as access group, never narrow the result here, as
		/// they do in the real keychain.
		/// </summary>
		static IEnumerable<KeyValuePair<string, Dictionary<string, string>>> Matching (SecRecord query) =>
			Items.Where (kv => kv.Value ["kind"] == query.SecKind.ToString ()
				&& (query.Service is null || kv.Value ["service"] == query.Service)
				&& (query.Account is null || kv.Value ["account"] == query.Account)
				&& (query.Label is null || kv.Value.GetValueOrDefault ("label") == query.Label));

		public static SecStatusCode Add (SecRecord record)
		{
			lock (gate) {
				if (Items.ContainsKey (record.Key))
					return SecStatusCode.DuplicateItem;
				Items [record.Key] = ToEntry (record);
				Save ();
				return SecStatusCode.Success;
			}
		}

		public static SecStatusCode Remove (SecRecord record)
		{
			lock (gate) {
				var keys = Matching (record).Select (kv => kv.Key).ToList ();
				if (keys.Count == 0)
					return SecStatusCode.ItemNotFound;
				foreach (var k in keys)
					Items.Remove (k);
				Save ();
				return SecStatusCode.Success;
			}
		}

		/// <summary>
		/// Only value data, generic data and label are changed, and a null field leaves the stored
		/// one as it is. Any other attribute set in attributesToUpdate is ignored, unlike the real
		/// keychain, which updates it.
		/// </summary>
		public static SecStatusCode Update (SecRecord query, SecRecord attributesToUpdate)
		{
			lock (gate) {
				var found = Matching (query).ToList ();
				if (found.Count == 0)
					return SecStatusCode.ItemNotFound;
				foreach (var kv in found) {
					var r = FromEntry (kv.Value);
					if (attributesToUpdate.ValueData is not null) r.ValueData = attributesToUpdate.ValueData;
					if (attributesToUpdate.GenericData is not null) r.GenericData = attributesToUpdate.GenericData;
					if (attributesToUpdate.Label is not null) r.Label = attributesToUpdate.Label;
					Items [kv.Key] = ToEntry (r);
				}
				Save ();
				return SecStatusCode.Success;
			}
		}

		public static SecRecord QueryAsRecord (SecRecord query, out SecStatusCode result)
		{
			lock (gate) {
				var found = Matching (query).Select (kv => FromEntry (kv.Value)).FirstOrDefault ();
				result = found is null ? SecStatusCode.ItemNotFound : SecStatusCode.Success;
				return found;
			}
		}

		public static SecRecord [] QueryAsRecord (SecRecord query, int max, out SecStatusCode result)
		{
			lock (gate) {
				var found = Matching (query).Select (kv => FromEntry (kv.Value)).Take (max).ToArray ();
				result = found.Length == 0 ? SecStatusCode.ItemNotFound : SecStatusCode.Success;
				return found.Length == 0 ? null : found;
			}
		}

		/// <summary>
		/// wantPersistentReference is ignored: the stored value data is always returned, never a
		/// persistent reference.
		/// </summary>
		public static NSData QueryAsData (SecRecord query, bool wantPersistentReference, out SecStatusCode status) =>
			QueryAsRecord (query, out status)?.ValueData;

		public static NSData QueryAsData (SecRecord query) => QueryAsData (query, false, out _);
	}
}

namespace SafariServices
{
	public interface ISFSafariViewControllerDelegate : INativeObject
	{
		[Export ("safariViewControllerDidFinish:")]
		void DidFinish (SFSafariViewController controller) { }
	}

	// An in-app browser: a web view on the URL with a Done button.
	[Register ("SFSafariViewController", true)]
	public class SFSafariViewController : UIViewController
	{
		readonly NSUrl url;

		public SFSafariViewController (NSUrl url) { this.url = url; }
		/// <summary>
		/// entersReaderIfAvailable is ignored. The tint colors and DismissButtonStyle below are
		/// stored but never applied to the view.
		/// </summary>
		public SFSafariViewController (NSUrl url, bool entersReaderIfAvailable) : this (url) { }

		public NSObject WeakDelegate { get; set; }
		public ISFSafariViewControllerDelegate Delegate { get => WeakDelegate as ISFSafariViewControllerDelegate; set => WeakDelegate = value as NSObject; }
		public UIColor PreferredBarTintColor { get; set; }
		public UIColor PreferredControlTintColor { get; set; }
		public SFSafariViewControllerDismissButtonStyle DismissButtonStyle { get; set; }

		public override void LoadView ()
		{
			var root = new UIView (UIScreen.MainScreen.Bounds);
			var done = new UIButton (UIButtonType.System);
			done.SetTitle ("Done", UIControlState.Normal);
			done.TouchUpInside += (s, e) => DismissViewController (true, () => Delegate?.DidFinish (this));
			root.AddSubview (done);
			root.AddSubview (new UILabel { Text = url?.AbsoluteString });
			var web = new WebKit.WKWebView (root.Bounds, new WebKit.WKWebViewConfiguration ());
			root.AddSubview (web);
			if (url is not null)
				web.LoadRequest (new NSUrlRequest (url));
			View = root;
		}
	}

	public enum SFSafariViewControllerDismissButtonStyle : long { Done, Close, Cancel }
}

namespace Intents
{
	public class INIntent : NSObject
	{
		public string SuggestedInvocationPhrase { get; set; }
	}

	public class INShortcut : NSObject
	{
		public INShortcut (INIntent intent) { Intent = intent; }
		public INShortcut (NSUserActivity userActivity) { UserActivity = userActivity; }
		public INIntent Intent { get; }
		public NSUserActivity UserActivity { get; }
	}

	public class INVoiceShortcut : NSObject
	{
		public NSUuid Identifier { get; } = new NSUuid ();
		public string InvocationPhrase { get; internal set; }
		public INShortcut Shortcut { get; internal set; }
	}

	public class INVoiceShortcutCenter : NSObject
	{
		public static INVoiceShortcutCenter SharedCenter { get; } = new INVoiceShortcutCenter ();
		/// <summary>
		/// Always reports no voice shortcuts, and SetShortcutSuggestions keeps nothing, unlike
		/// Siri, which returns the shortcuts the user has added.
		/// </summary>
		public void GetAllVoiceShortcuts (Action<INVoiceShortcut [], NSError> completionHandler) => MainLoop.Post (() => completionHandler?.Invoke (Array.Empty<INVoiceShortcut> (), null));
		public void SetShortcutSuggestions (INShortcut [] suggestions) { }
	}
}

namespace IntentsUI
{
	using Intents;

	public enum INUIAddVoiceShortcutButtonStyle : ulong { White, WhiteOutline, Black, BlackOutline, Automatic, AutomaticOutline }

	public interface IINUIAddVoiceShortcutButtonDelegate : INativeObject
	{
		[Export ("presentAddVoiceShortcutViewController:forAddVoiceShortcutButton:")]
		void PresentAddVoiceShortcut (INUIAddVoiceShortcutViewController addVoiceShortcutViewController, INUIAddVoiceShortcutButton addVoiceShortcutButton);
		[Export ("presentEditVoiceShortcutViewController:forAddVoiceShortcutButton:")]
		void PresentEditVoiceShortcut (INUIEditVoiceShortcutViewController editVoiceShortcutViewController, INUIAddVoiceShortcutButton addVoiceShortcutButton);
	}

	public interface IINUIAddVoiceShortcutViewControllerDelegate : INativeObject
	{
		[Export ("addVoiceShortcutViewController:didFinishWithVoiceShortcut:error:")]
		void DidFinish (INUIAddVoiceShortcutViewController controller, INVoiceShortcut voiceShortcut, NSError error);
		[Export ("addVoiceShortcutViewControllerDidCancel:")]
		void DidCancel (INUIAddVoiceShortcutViewController controller);
	}

	public interface IINUIEditVoiceShortcutViewControllerDelegate : INativeObject
	{
		[Export ("editVoiceShortcutViewController:didUpdateVoiceShortcut:error:")]
		void DidUpdate (INUIEditVoiceShortcutViewController controller, INVoiceShortcut voiceShortcut, NSError error);
		[Export ("editVoiceShortcutViewController:didDeleteVoiceShortcutWithIdentifier:")]
		void DidDelete (INUIEditVoiceShortcutViewController controller, NSUuid deletedVoiceShortcutIdentifier);
		[Export ("editVoiceShortcutViewControllerDidCancel:")]
		void DidCancel (INUIEditVoiceShortcutViewController controller);
	}

	[Register ("INUIAddVoiceShortcutButton", true)]
	public class INUIAddVoiceShortcutButton : UIButton
	{
		public INUIAddVoiceShortcutButton (INUIAddVoiceShortcutButtonStyle style)
		{
			SetTitle ("Add to Siri", UIControlState.Normal);
			// Always offers the add controller, even for a shortcut that has already been added;
			// the style argument is ignored.
			TouchUpInside += (s, e) => {
				if (Shortcut is not null)
					WeakDelegate?.PresentAddVoiceShortcut (new INUIAddVoiceShortcutViewController (Shortcut), this);
			};
		}

		public INShortcut Shortcut { get; set; }
		public IINUIAddVoiceShortcutButtonDelegate WeakDelegate { get; set; }
		public IINUIAddVoiceShortcutButtonDelegate Delegate { get => WeakDelegate; set => WeakDelegate = value; }
		public INUIAddVoiceShortcutButtonStyle Style { get; set; }
	}

	// Recording a phrase needs Siri, which this device lacks: the sheet only offers Cancel.
	[Register ("INUIAddVoiceShortcutViewController", true)]
	public class INUIAddVoiceShortcutViewController : UIViewController
	{
		public INUIAddVoiceShortcutViewController (INShortcut shortcut) { Shortcut = shortcut; }

		public INShortcut Shortcut { get; }
		public NSObject WeakDelegate { get; set; }
		public IINUIAddVoiceShortcutViewControllerDelegate Delegate { get => WeakDelegate as IINUIAddVoiceShortcutViewControllerDelegate; set => WeakDelegate = value as NSObject; }

		public override void LoadView ()
		{
			var root = new UIView (UIScreen.MainScreen.Bounds);
			root.AddSubview (new UILabel { Text = "Siri is not available on this device." });
			var cancel = new UIButton (UIButtonType.System);
			cancel.SetTitle ("Cancel", UIControlState.Normal);
			cancel.TouchUpInside += (s, e) => Delegate?.DidCancel (this);
			root.AddSubview (cancel);
			View = root;
		}
	}

	[Register ("INUIEditVoiceShortcutViewController", true)]
	public class INUIEditVoiceShortcutViewController : UIViewController
	{
		public INUIEditVoiceShortcutViewController (INVoiceShortcut voiceShortcut) { VoiceShortcut = voiceShortcut; }

		public INVoiceShortcut VoiceShortcut { get; }
		public NSObject WeakDelegate { get; set; }
		public IINUIEditVoiceShortcutViewControllerDelegate Delegate { get => WeakDelegate as IINUIEditVoiceShortcutViewControllerDelegate; set => WeakDelegate = value as NSObject; }

		/// <summary>
		/// This sheet only offers Cancel, so DidUpdate and DidDelete are never called, while the
		/// real sheet lets the user change or delete the shortcut.
		/// </summary>
		public override void LoadView ()
		{
			var root = new UIView (UIScreen.MainScreen.Bounds);
			var cancel = new UIButton (UIButtonType.System);
			cancel.SetTitle ("Cancel", UIControlState.Normal);
			cancel.TouchUpInside += (s, e) => Delegate?.DidCancel (this);
			root.AddSubview (cancel);
			View = root;
		}
	}
}
