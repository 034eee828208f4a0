// Stand-in for WebKit's WKWebView: it loads HTML strings, and URLs over HTTP, keeps the page's
// text for the device screen, asks its navigation delegate as a browser does, and answers the
// little JavaScript the app evaluates (document.readyState).
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using UIKit;

namespace WebKit
{
	public enum WKNavigationActionPolicy : long { Cancel, Allow, Download }
	public enum WKNavigationResponsePolicy : long { Cancel, Allow, Download }
	public enum WKNavigationType : long { LinkActivated, FormSubmitted, BackForward, Reload, FormResubmitted, Other = -1 }

	public delegate void WKJavascriptEvaluationResult (NSObject result, NSError error);

	public class WKNavigation : NSObject { }

	public class WKFrameInfo : NSObject
	{
		public bool MainFrame => true;
	}

	public class WKNavigationAction : NSObject
	{
		internal WKNavigationAction (NSUrlRequest request, WKNavigationType type) { Request = request; NavigationType = type; }
		public NSUrlRequest Request { get; }
		public WKNavigationType NavigationType { get; }
		public WKFrameInfo TargetFrame { get; } = new WKFrameInfo ();
		public WKFrameInfo SourceFrame { get; } = new WKFrameInfo ();
	}

	public class WKNavigationResponse : NSObject
	{
		public bool CanShowMimeType => true;
		public bool IsForMainFrame => true;
	}

	public interface IWKNavigationDelegate : INativeObject
	{
		[Export ("webView:decidePolicyForNavigationAction:decisionHandler:")]
		void DecidePolicy (WKWebView webView, WKNavigationAction navigationAction, Action<WKNavigationActionPolicy> decisionHandler) => decisionHandler (WKNavigationActionPolicy.Allow);
		[Export ("webView:didStartProvisionalNavigation:")]
		void DidStartProvisionalNavigation (WKWebView webView, WKNavigation navigation) { }
		[Export ("webView:didCommitNavigation:")]
		void DidCommitNavigation (WKWebView webView, WKNavigation navigation) { }
		[Export ("webView:didFinishNavigation:")]
		void DidFinishNavigation (WKWebView webView, WKNavigation navigation) { }
		[Export ("webView:didFailNavigation:withError:")]
		void DidFailNavigation (WKWebView webView, WKNavigation navigation, NSError error) { }
		[Export ("webView:didFailProvisionalNavigation:withError:")]
		void DidFailProvisionalNavigation (WKWebView webView, WKNavigation navigation, NSError error) { }
	}

	public class WKNavigationDelegate : NSObject, IWKNavigationDelegate
	{
		public WKNavigationDelegate () { }
		protected internal WKNavigationDelegate (NativeHandle handle) : base (handle) { }

		public virtual void DecidePolicy (WKWebView webView, WKNavigationAction navigationAction, Action<WKNavigationActionPolicy> decisionHandler) => decisionHandler (WKNavigationActionPolicy.Allow);
		public virtual void DidStartProvisionalNavigation (WKWebView webView, WKNavigation navigation) { }
		public virtual void DidCommitNavigation (WKWebView webView, WKNavigation navigation) { }
		public virtual void DidFinishNavigation (WKWebView webView, WKNavigation navigation) { }
		public virtual void DidFailNavigation (WKWebView webView, WKNavigation navigation, NSError error) { }
		public virtual void DidFailProvisionalNavigation (WKWebView webView, WKNavigation navigation, NSError error) { }
	}

	public interface IWKUIDelegate : INativeObject { }

	public class WKUIDelegate : NSObject, IWKUIDelegate { }

	public interface IWKScriptMessageHandler : INativeObject
	{
		[Export ("userContentController:didReceiveScriptMessage:")]
		void DidReceiveScriptMessage (WKUserContentController userContentController, WKScriptMessage message);
	}

	public class WKScriptMessage : NSObject
	{
		internal WKScriptMessage (string name, NSObject body, WKWebView webView) { Name = name; Body = body; WebView = webView; }
		public string Name { get; }
		public NSObject Body { get; }
		public WKWebView WebView { get; }
	}

	public enum WKUserScriptInjectionTime : long { AtDocumentStart, AtDocumentEnd }

	public class WKUserScript : NSObject
	{
		public WKUserScript (NSString source, WKUserScriptInjectionTime injectionTime, bool isForMainFrameOnly) { Source = source; }
		public NSString Source { get; }
	}

	public class WKUserContentController : NSObject
	{
		readonly Dictionary<string, IWKScriptMessageHandler> handlers = new Dictionary<string, IWKScriptMessageHandler> ();
		readonly List<WKUserScript> scripts = new List<WKUserScript> ();

		public void AddScriptMessageHandler (IWKScriptMessageHandler scriptMessageHandler, string name)
		{
			if (handlers.ContainsKey (name))
				throw new InvalidOperationException ("Attempt to add script message handler with name '" + name + "' when one already exists.");
			handlers [name] = scriptMessageHandler;
		}

		public void RemoveScriptMessageHandler (string name) => handlers.Remove (name);
		public void RemoveAllScriptMessageHandlers () => handlers.Clear ();
		/// <summary>
		/// Scripts added here are only stored and never run on any page; WebKit injects each one at
		/// its injection time, and this stub drops that time and the main-frame flag when the
		/// script is made.
		/// </summary>
		public void AddUserScript (WKUserScript userScript) => scripts.Add (userScript);
		public void RemoveAllUserScripts () => scripts.Clear ();
		public WKUserScript [] UserScripts => scripts.ToArray ();

		internal bool Post (string name, NSObject body, WKWebView webView)
		{
			if (!handlers.TryGetValue (name, out var h))
				return false;
			h.DidReceiveScriptMessage (this, new WKScriptMessage (name, body, webView));
			return true;
		}
	}

	public class WKPreferences : NSObject
	{
		public bool JavaScriptEnabled { get; set; } = true;
		public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
		public NFloat MinimumFontSize { get; set; }
	}

	public class WKWebpagePreferences : NSObject
	{
		public bool AllowsContentJavaScript { get; set; } = true;
	}

	public class WKProcessPool : NSObject { }

	public class WKWebViewConfiguration : NSObject
	{
		public WKUserContentController UserContentController { get; set; } = new WKUserContentController ();
		public WKPreferences Preferences { get; set; } = new WKPreferences ();
		public WKWebpagePreferences DefaultWebpagePreferences { get; set; } = new WKWebpagePreferences ();
		public WKWebsiteDataStore WebsiteDataStore { get; set; } = WKWebsiteDataStore.DefaultDataStore;
		public WKProcessPool ProcessPool { get; set; } = new WKProcessPool ();
		public bool AllowsInlineMediaPlayback { get; set; }
		public string ApplicationNameForUserAgent { get; set; }
	}

	public class WKHttpCookieStore : NSObject
	{
		readonly List<NSHttpCookie> cookies = new List<NSHttpCookie> ();

		public void GetAllCookies (Action<NSHttpCookie []> completionHandler)
		{
			NSHttpCookie [] list;
			lock (cookies)
				list = cookies.ToArray ();
			MainLoop.Post (() => completionHandler?.Invoke (list));
		}

		public void SetCookie (NSHttpCookie cookie, Action completionHandler)
		{
			lock (cookies) {
				cookies.RemoveAll (c => c.Name == cookie.Name && c.Domain == cookie.Domain);
				cookies.Add (cookie);
			}
			if (completionHandler is not null)
				MainLoop.Post (completionHandler);
		}

		public void DeleteCookie (NSHttpCookie cookie, Action completionHandler)
		{
			lock (cookies)
				cookies.Remove (cookie);
			if (completionHandler is not null)
				MainLoop.Post (completionHandler);
		}
	}

	public class WKWebsiteDataStore : NSObject
	{
		public static WKWebsiteDataStore DefaultDataStore { get; } = new WKWebsiteDataStore ();
		public static WKWebsiteDataStore NonPersistentDataStore => new WKWebsiteDataStore ();
		public static NSSet<NSString> AllWebsiteDataTypes => new NSSet<NSString> ();

		public WKHttpCookieStore HttpCookieStore { get; } = new WKHttpCookieStore ();

		public void RemoveDataOfTypes (NSSet<NSString> dataTypes, NSDate date, Action completionHandler)
		{
			// Nothing is removed here and the handler is simply posted, while WebKit deletes the
			// chosen kinds of website data changed since the given date.
			if (completionHandler is not null)
				MainLoop.Post (completionHandler);
		}

		/// <summary>
		/// The answer is always an empty array, whatever data exists.
		/// </summary>
		public void FetchDataRecordsOfTypes (NSSet<NSString> dataTypes, Action<NSArray> completionHandler) =>
			MainLoop.Post (() => completionHandler?.Invoke (new NSArray ()));
	}

	[Register ("WKWebView", true)]
	public class WKWebView : UIView
	{
		static readonly HttpClient http = new HttpClient ();
		readonly WKWebViewConfiguration configuration;
		readonly UIScrollView scrollView = new UIScrollView ();
		string readyState = "uninitialized";
		int generation;

		public WKWebView () : this (CGRect.Empty, null) { }

		public WKWebView (CGRect frame, WKWebViewConfiguration configuration) : base (frame)
		{
			this.configuration = configuration ?? new WKWebViewConfiguration ();
		}

		public WKWebView (NSCoder coder) : base (coder) { configuration = new WKWebViewConfiguration (); }
		protected WKWebView (NSObjectFlag t) : base (t) { configuration = new WKWebViewConfiguration (); }
		protected internal WKWebView (NativeHandle handle) : base (handle) { configuration = new WKWebViewConfiguration (); }

		public WKWebViewConfiguration Configuration => configuration;
		public UIScrollView ScrollView => scrollView;
		public NSObject WeakNavigationDelegate { get; set; }
		public IWKNavigationDelegate NavigationDelegate { get => WeakNavigationDelegate as IWKNavigationDelegate; set => WeakNavigationDelegate = value as NSObject; }
		public NSObject WeakUIDelegate { get; set; }
		public IWKUIDelegate UIDelegate { get => WeakUIDelegate as IWKUIDelegate; set => WeakUIDelegate = value as NSObject; }
		public NSUrl Url { get; private set; }
		public string Title { get; private set; }
		public bool IsLoading => readyState == "loading";
		/// <summary>
		/// No back-forward history is kept: both flags are always false and GoBack and GoForward
		/// return null without navigating, unlike WebKit.
		/// </summary>
		public bool CanGoBack => false;
		public bool CanGoForward => false;
		/// <summary>
		/// Only 0.1 while loading or 1 otherwise, never a measured fraction.
		/// </summary>
		public double EstimatedProgress => IsLoading ? 0.1 : 1;
		public string CustomUserAgent { get; set; }
		public bool AllowsBackForwardNavigationGestures { get; set; }
		public bool AllowsLinkPreview { get; set; }
		public bool Inspectable { get; set; }

		// The page as the device shows it: its text, and its links.
		internal string PageText { get; private set; }
		internal List<(string text, string href)> Links { get; } = new List<(string, string)> ();

		public WKNavigation LoadHtmlString (string htmlString, NSUrl baseUrl) => Navigate (baseUrl ?? new NSUrl ("about:blank"), WKNavigationType.Other, _ => Task.FromResult (htmlString));

		public WKNavigation LoadHtmlString (NSString htmlString, NSUrl baseUrl) => LoadHtmlString (htmlString?.ToString (), baseUrl);

		public WKNavigation LoadRequest (NSUrlRequest request) => Navigate (request?.Url, WKNavigationType.Other, Fetch);

		/// <summary>
		/// readAccessUrl is ignored and any path the process can read loads, whereas WebKit limits
		/// file access to that URL.
		/// </summary>
		public WKNavigation LoadFileUrl (NSUrl url, NSUrl readAccessUrl) => Navigate (url, WKNavigationType.Other, Fetch);

		/// <summary>
		/// The MIME type and encoding name are ignored; the text is whatever the data's ToString
		/// gives.
		/// </summary>
		public WKNavigation LoadData (NSData data, string mimeType, string characterEncodingName, NSUrl baseUrl) => Navigate (baseUrl, WKNavigationType.Other, _ => Task.FromResult (data?.ToString ()));

		public WKNavigation Reload () => Url is null ? null : Navigate (Url, WKNavigationType.Reload, Fetch);

		public void StopLoading () => generation++;

		public WKNavigation GoBack () => null;

		public WKNavigation GoForward () => null;

		static async Task<string> Fetch (NSUrl url)
		{
			if (url.IsFileUrl)
				return System.IO.File.ReadAllText (url.Path);
			// Every load goes through one shared HttpClient without the cookie store's cookies or
			// CustomUserAgent, both of which WebKit sends with its requests.
			return await http.GetStringAsync (url.AbsoluteString).ConfigureAwait (false);
		}

		WKNavigation Navigate (NSUrl url, WKNavigationType type, Func<NSUrl, Task<string>> load)
		{
			var navigation = new WKNavigation ();
			int gen = ++generation;
			void start ()
			{
				if (gen != generation)
					return;
				Url = url;
				readyState = "loading";
				Protocol.Send (WeakNavigationDelegate, "webView:didStartProvisionalNavigation:", this, navigation);
				Task<string> task;
				try {
					task = load (url);
				} catch (Exception e) {
					task = Task.FromException<string> (e);
				}
				task.ContinueWith (t => MainLoop.Post (() => {
					if (gen != generation)
						return;
					if (t.IsFaulted) {
						readyState = "complete";
						var error = new NSError (new NSString ("NSURLErrorDomain"), -1004, NSDictionary.FromObjectAndKey (new NSString (t.Exception?.GetBaseException ().Message ?? "load failed"), NSError.LocalizedDescriptionKey));
						Protocol.Send (WeakNavigationDelegate, "webView:didFailProvisionalNavigation:withError:", this, navigation, error);
						return;
					}
					Protocol.Send (WeakNavigationDelegate, "webView:didCommitNavigation:", this, navigation);
					Show (t.Result ?? "");
					readyState = "complete";
					Protocol.Send (WeakNavigationDelegate, "webView:didFinishNavigation:", this, navigation);
				}));
			}
			var action = new WKNavigationAction (url is null ? null : new NSUrlRequest (url), type);
			var d = WeakNavigationDelegate;
			Action<WKNavigationActionPolicy> decide = policy => {
				if (policy == WKNavigationActionPolicy.Allow)
					start ();
			};
			if (d is null || Runtime.ExportedMethod (d.GetType (), "webView:decidePolicyForNavigationAction:decisionHandler:") is null)
				MainLoop.Post (start);
			else
				MainLoop.Post (() => Protocol.Send (d, "webView:decidePolicyForNavigationAction:decisionHandler:", this, action, decide));
			return navigation;
		}

		void Show (string html)
		{
			// The page is reduced to its title, links and plain text; scripts in it never run and
			// nothing is laid out.
			var title = Regex.Match (html, "<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			Title = title.Success ? System.Net.WebUtility.HtmlDecode (title.Groups [1].Value.Trim ()) : null;
			Links.Clear ();
			foreach (Match m in Regex.Matches (html, "<a\\s[^>]*href\\s*=\\s*[\"']([^\"']*)[\"'][^>]*>(.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
				Links.Add ((NSAttributedString.HtmlToText (m.Groups [2].Value), m.Groups [1].Value));
			PageText = NSAttributedString.HtmlToText (html);
			DeviceScreen.Invalidate ();
		}

		// A link tapped on the device: the delegate decides, then the page loads.
		internal void FollowLink (string href)
		{
			var target = Url is not null && Uri.TryCreate (new Uri (Url.AbsoluteString, UriKind.Absolute), href, out var abs) ? abs.AbsoluteUri : href;
			Navigate (new NSUrl (target), WKNavigationType.LinkActivated, Fetch);
		}

		public void EvaluateJavaScript (string javascript, WKJavascriptEvaluationResult completionHandler)
		{
			var script = javascript?.Trim ().TrimEnd (';') ?? "";
			MainLoop.Post (() => {
				// Only these three expressions get an answer, and the scroll height is 20 per line
				// of page text rather than a measured size; any other script fails with error code
				// 4, where WebKit would run it.
				if (script == "document.readyState")
					completionHandler?.Invoke (new NSString (readyState), null);
				else if (script == "document.title")
					completionHandler?.Invoke (new NSString (Title ?? ""), null);
				else if (script.StartsWith ("document.body.scrollHeight") || script.StartsWith ("document.documentElement.scrollHeight"))
					completionHandler?.Invoke (new NSNumber (((PageText?.Split ('\n').Length) ?? 1) * 20), null);
				else
					completionHandler?.Invoke (null, new NSError (new NSString ("WKErrorDomain"), 4, NSDictionary.FromObjectAndKey (new NSString ("A JavaScript exception occurred"), NSError.LocalizedDescriptionKey)));
			});
		}

		public void EvaluateJavaScript (NSString javascript, WKJavascriptEvaluationResult completionHandler) => EvaluateJavaScript (javascript?.ToString (), completionHandler);

		public Task<NSObject> EvaluateJavaScriptAsync (string javascript)
		{
			var tcs = new TaskCompletionSource<NSObject> ();
			EvaluateJavaScript (javascript, (r, e) => { if (e is null) tcs.TrySetResult (r); else tcs.TrySetException (new NSErrorException (e)); });
			return tcs.Task;
		}
	}
}
