// Stand-in for the device's screen and touch input. When the main loop is idle and something
// changed, the key window's screen is written to standard output as text: the navigation bar,
// the view tree of what is on top (texts, titles, values), the tab bar and any open dialog, each
// tappable element numbered. Lines on standard input act on it:
//   tap <n|text>     tap element n, or the first one showing that text
//   type <text>      type into the field being edited (or the one last tapped)
//   clear            empty that field;  return   press the return key
//   back             the navigation bar's back button, or a swipe down of a presented screen
//                    that has no back or close control
//   tab <n|title>    select a tab;      pick <n> <row>   choose a row of picker n
//   scroll <n>       scroll view n down a page;  refresh <n>   pull to refresh
//   date <n> <date>  set date picker n;  background / foreground   leave and return to the app
//   show             print the screen again;  quit   end the app
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public static class DeviceScreen
	{
		static volatile bool dirty;
		static string lastScreen;
		static readonly List<Action> targets = new List<Action> ();
		static readonly List<string> captions = new List<string> ();
		static readonly List<object> elements = new List<object> ();
		static readonly List<UIAlertView> alerts = new List<UIAlertView> ();
		static WeakReference<UIView> lastTapped;
		static Thread reader;
		static TextWriter Out => Console.Out;

		public static void Invalidate () => dirty = true;

		// Something the device itself shows (a notification banner, another app opening).
		public static void Notify (string text) => Notice (text);

		internal static void Notice (string text)
		{
			Out.WriteLine ("[device] " + text);
			Out.Flush ();
		}

		internal static void OpenAlert (UIAlertView alert)
		{
			alerts.Remove (alert);
			alerts.Add (alert);
			Invalidate ();
		}

		internal static void CloseAlert (UIAlertView alert)
		{
			alerts.Remove (alert);
			Invalidate ();
		}

		// A line typed while an app dialog (the dialogs library's stand-in) waits for an answer goes
		// to that dialog; the library stops reading standard input itself, as this screen reads it.
		static Func<string, bool> dialogAnswer;

		static void TakeOverDialogInput ()
		{
			var dialogs = Type.GetType ("Acr.UserDialogs.UserDialogsImpl, Acr.UserDialogs", false);
			if (dialogs is null)
				return;
			dialogs.GetProperty ("ReadsInput")?.SetValue (null, false);
			var answer = dialogs.GetMethod ("Answer", new [] { typeof (string) });
			if (answer is not null)
				dialogAnswer = (Func<string, bool>) Delegate.CreateDelegate (typeof (Func<string, bool>), answer);
		}

		internal static void Start ()
		{
			MainLoop.Idle += Refresh;
			if (reader is not null)
				return;
			TakeOverDialogInput ();
			reader = new Thread (ReadInput) { IsBackground = true, Name = "device input" };
			reader.Start ();
		}

		internal static void Stop ()
		{
			MainLoop.Idle -= Refresh;
		}

		static void ReadInput ()
		{
			try {
				string line;
				while ((line = Console.In.ReadLine ()) is not null) {
					var command = line.Trim ();
					if (command.Length > 0 && dialogAnswer?.Invoke (command) != true)
						MainLoop.Post (() => Handle (command));
				}
			} catch (IOException) {
			} catch (ObjectDisposedException) {
			}
			// End of input: the app keeps running, as a phone left alone does.
		}

		// Draws the screen when it changed; views get their layout and drawing first.
		static void Refresh ()
		{
			if (!dirty)
				return;
			dirty = false;
			// Only the key window is drawn, while UIKit shows every visible window, so views in
			// any other window do not appear on this screen.
			var window = UIApplication.SharedApplication?.KeyWindow;
			if (window is null)
				return;
			window.LayoutIfNeeded ();
			var text = Render (window);
			dirty = false;
			if (text == lastScreen)
				return;
			lastScreen = text;
			Out.Write (text);
			Out.Flush ();
		}

		static string Render (UIWindow window)
		{
			targets.Clear ();
			captions.Clear ();
			elements.Clear ();
			var sb = new StringBuilder ();
			sb.AppendLine ("==================== screen ====================");
			var top = TopController (window);
			var covered = new List<UIViewController> ();
			if (top is null) {
				Tree (sb, window, 0);
			} else {
				// A presented controller that does not cover shows over the one below it.
				var stack = new List<UIViewController> { window.RootViewController };
				stack.AddRange (window.Presented);
				int first = stack.Count - 1;
				while (first > 0 && !UIViewController.Covers (stack [first].ModalPresentationStyle) && !(stack [first] is UIAlertController))
					first--;
				if (stack [stack.Count - 1] is UIAlertController && first == stack.Count - 1)
					first = Math.Max (0, stack.Count - 2);
				for (int i = first; i < stack.Count; i++) {
					if (stack [i] is null)
						continue;
					if (i > first)
						sb.AppendLine ("---------------- presented ----------------");
					Controller (sb, stack [i], 0);
				}
				// Views an app puts straight on the window (its own dialog overlays) show over the rest.
				foreach (var over in window.Subviews) {
					if (over == window.RootViewController?.View || over.Hidden || window.Presented.Any (p => p?.IsViewLoaded == true && p.View == over))
						continue;
					sb.AppendLine ("---------------- over the window ----------------");
					Tree (sb, over, 0);
				}
			}
			// A field whose input view takes the keyboard's place shows it, with its accessory bar.
			var responder = UIResponder.FirstResponder;
			if (responder is UITextField { InputView: UIView input } field && field.Window is not null) {
				sb.AppendLine ("---------------- keyboard ----------------");
				Tree (sb, field.InputAccessoryView, 0);
				Tree (sb, input, 0);
			}
			foreach (var alert in alerts.ToArray ())
				AlertView (sb, alert);
			if (responder is UIView editing && editing.Window is not null)
				sb.AppendLine ("(editing: " + Describe (editing) + ")");
			sb.AppendLine ("================================================");
			return sb.ToString ();
		}

		static UIViewController TopController (UIWindow window)
		{
			if (window.Presented.Count > 0)
				return window.Presented [window.Presented.Count - 1];
			return window.RootViewController;
		}

		static int Add (string caption, Action action, object element)
		{
			targets.Add (action);
			captions.Add (caption ?? "");
			elements.Add (element);
			return targets.Count;
		}

		static void Controller (StringBuilder sb, UIViewController vc, int depth)
		{
			switch (vc) {
			case UIAlertController alert:
				AlertController (sb, alert);
				return;
			case UINavigationController nav:
				if (!nav.NavigationBarHidden && nav.TopViewController is not null)
					NavBar (sb, nav, depth);
				if (nav.IsViewLoaded)
					Tree (sb, nav.View, depth, skip: nav.NavigationBar);
				return;
			case UITabBarController tabs:
				if (tabs.IsViewLoaded)
					Tree (sb, tabs.View, depth, skip: tabs.TabBar);
				TabBar (sb, tabs);
				return;
			default:
				if (vc.IsViewLoaded)
					Tree (sb, vc.View, depth);
				return;
			}
		}

		static void NavBar (StringBuilder sb, UINavigationController nav, int depth)
		{
			var item = nav.TopViewController.NavigationItem;
			var line = new StringBuilder ("[nav] ");
			if (nav.ViewControllers.Length > 1 && !item.HidesBackButton && (item.LeftBarButtonItem is null || item.LeftItemsSupplementBackButton)) {
				var back = nav.ViewControllers [nav.ViewControllers.Length - 2].NavigationItem;
				var title = back.BackBarButtonItem?.Title ?? back.BackButtonTitle ?? back.Title ?? "Back";
				line.Append ("<" + Add ("back", () => nav.GoBack (), null) + "> < " + title + "  ");
			}
			foreach (var b in item.LeftBarButtonItems.Where (b => !b.IsSpace && !b.Hidden))
				line.Append ("<" + Add (b.Caption, b.Tap, b) + "> " + b.Caption + "  ");
			line.Append ("| " + (item.Title ?? nav.TopViewController.Title ?? (item.TitleView is UIView tv ? Describe (tv) : "")) + " |");
			foreach (var b in item.RightBarButtonItems.Where (b => !b.IsSpace && !b.Hidden))
				line.Append ("  <" + Add (b.Caption, b.Tap, b) + "> " + b.Caption);
			sb.AppendLine (Indent (depth) + line);
		}

		static void TabBar (StringBuilder sb, UITabBarController tabs)
		{
			var vcs = tabs.ViewControllers;
			if (vcs is null || tabs.TabBar.Hidden)
				return;
			var line = new StringBuilder ("[tabs]");
			for (int i = 0; i < vcs.Length; i++) {
				int index = i;
				var title = TabTitle (vcs [i]);
				var n = Add (title, () => tabs.TapTab (index), null);
				line.Append (i == tabs.SelectedIndex ? $"  <{n}> *{title}*" : $"  <{n}> {title}");
			}
			sb.AppendLine (line.ToString ());
		}

		static string TabTitle (UIViewController vc) =>
			vc.TabBarItem?.Title ?? vc.Title ?? (vc as UINavigationController)?.ViewControllers.FirstOrDefault ()?.Title ?? vc.GetType ().Name;

		static void AlertController (StringBuilder sb, UIAlertController alert)
		{
			sb.AppendLine ("+-------------- " + (alert.PreferredStyle == UIAlertControllerStyle.Alert ? "alert" : "action sheet") + " --------------+");
			if (!string.IsNullOrEmpty (alert.Title))
				sb.AppendLine ("| " + alert.Title);
			if (!string.IsNullOrEmpty (alert.Message))
				sb.AppendLine ("| " + alert.Message);
			if (alert.TextFields is UITextField [] fields)
				foreach (var f in fields)
					sb.AppendLine ("| " + Element (f));
			foreach (var a in alert.Actions) {
				var action = a;
				sb.AppendLine ("| <" + Add (a.Title, () => alert.Choose (action), a) + "> [" + a.Title + "]" + (a.Style == UIAlertActionStyle.Cancel ? " (cancel)" : ""));
			}
			sb.AppendLine ("+-----------------------------------------+");
		}

		static void AlertView (StringBuilder sb, UIAlertView alert)
		{
			sb.AppendLine ("+-------------- alert --------------+");
			if (!string.IsNullOrEmpty (alert.Title))
				sb.AppendLine ("| " + alert.Title);
			if (!string.IsNullOrEmpty (alert.Message))
				sb.AppendLine ("| " + alert.Message);
			for (int i = 0; i < alert.Buttons.Count; i++) {
				int index = i;
				sb.AppendLine ("| <" + Add (alert.Buttons [i], () => alert.Click (index), alert) + "> [" + alert.Buttons [i] + "]");
			}
			sb.AppendLine ("+-----------------------------------+");
		}

		static string Indent (int depth) => new string (' ', depth * 2);

		static void Tree (StringBuilder sb, UIView view, int depth, UIView skip = null) => Tree (sb, view, depth, skip, view);

		static void Tree (StringBuilder sb, UIView view, int depth, UIView skip, UIView start)
		{
			if (view is null || view == skip || view.Hidden || view.Alpha <= 0.01f)
				return;
			view.DisplayIfNeeded ();
			// A child controller's navigation or tab bar shows where its view is.
			var owner = view.ViewController;
			if (owner is UINavigationController nav && view != start) {
				Controller (sb, nav, depth);
				return;
			}
			if (owner is UITabBarController tabs && view != start) {
				Controller (sb, tabs, depth);
				return;
			}
			var line = Element (view);
			int childDepth = depth;
			if (line is not null) {
				var action = TapAction (view);
				sb.Append (Indent (depth));
				if (action is not null)
					sb.Append ("<" + Add (line, action, view) + "> ");
				sb.AppendLine (line);
				childDepth = depth + 1;
			}
			switch (view) {
			case UIPickerView picker:
				Picker (sb, picker, childDepth);
				break;
			case WebKit.WKWebView web:
				foreach (var (text, href) in web.Links.Take (30).ToArray ()) {
					var h = href;
					sb.AppendLine (Indent (childDepth) + "<" + Add (text, () => web.FollowLink (h), web) + "> link " + Quote (text));
				}
				break;
			case UIToolbar toolbar:
				foreach (var b in toolbar.Items.Where (b => !b.IsSpace))
					sb.AppendLine (Indent (childDepth) + "<" + Add (b.Caption, b.Tap, b) + "> [" + b.Caption + "]");
				break;
			}
			if (view is UILabel || view is UIButton || view is UITextField || view is UISearchBar || view is UISwitch || view is UISegmentedControl)
				return;
			foreach (var child in view.SubviewList.ToArray ())
				Tree (sb, child, childDepth, skip, start);
		}

		static void Picker (StringBuilder sb, UIPickerView picker, int depth)
		{
			var components = picker.NumberOfComponents;
			for (nint c = 0; c < components; c++) {
				var rows = picker.RowsInComponent (c);
				var selected = picker.SelectedRowInComponent (c);
				for (nint r = 0; r < rows && r < 30; r++) {
					nint row = r, comp = c;
					var title = picker.RowTitle (r, c);
					sb.AppendLine (Indent (depth) + "<" + Add (title, () => picker.Pick (row, comp), picker) + "> " + (r == selected ? "(o) " : "( ) ") + title);
				}
			}
		}

		// What a view shows, or null for a plain container.
		internal static string Describe (UIView view) => Element (view) ?? view.GetType ().Name;

		static string Quote (string s) => s is null ? "" : "\"" + s.Replace ("\n", "\\n") + "\"";

		static string Element (UIView view)
		{
			string name = view.GetType ().Name;
			switch (view) {
			case UILabel l:
				return string.IsNullOrEmpty (l.Text) ? null : Quote (l.Text);
			case UIButton b: {
				var title = b.CurrentTitle;
				var image = b.CurrentImage?.Name;
				var caption = !string.IsNullOrEmpty (title) ? title : image is not null ? "(" + image + ")" : b.AccessibilityLabel ?? b.AccessibilityIdentifier ?? "button";
				return "[" + caption + "]" + (b.Enabled ? "" : " (disabled)") + (b.Selected ? " (selected)" : "");
			}
			case UISearchBar s:
				return "search: " + (string.IsNullOrEmpty (s.Text) ? "(" + (s.Placeholder ?? "") + ")" : Quote (s.Text));
			case UITextField f: {
				var value = f.SecureTextEntry ? new string ('*', f.Text?.Length ?? 0) : f.Text;
				var hint = f.Placeholder ?? f.AttributedPlaceholder?.Value ?? f.AccessibilityIdentifier ?? "";
				return "field " + (string.IsNullOrEmpty (value) ? "(" + hint + ")" : Quote (value)) + (f.IsFirstResponder ? " (editing)" : "") + (f.Enabled ? "" : " (disabled)");
			}
			case UITextView t:
				return (t.Editable ? "text area " : "") + (string.IsNullOrEmpty (t.Text) ? (t.Editable ? "()" : null) : Quote (t.Text));
			case UISwitch sw:
				return "switch " + (sw.On ? "[on]" : "[off]") + (sw.Enabled ? "" : " (disabled)");
			case UISegmentedControl seg:
				return "segments " + string.Join (" | ", seg.Segments.Select ((s, i) => i == seg.SelectedSegment ? "*" + s + "*" : s));
			case UISlider slider:
				return "slider " + slider.Value;
			case UIDatePicker dp:
				return "date picker " + ((DateTime) dp.Date).ToLocalTime ().ToString (dp.Mode == UIDatePickerMode.Time ? "t" : dp.Mode == UIDatePickerMode.Date ? "d" : "g", System.Globalization.CultureInfo.InvariantCulture);
			case UIPickerView:
				return "picker";
			case UIActivityIndicatorView a:
				return a.IsAnimating ? "(loading...)" : null;
			case UIProgressView p:
				return "progress " + (int) (p.Progress * 100) + "%";
			case UIPageControl pc:
				// A nib's page count is not known here: the current page shows without it.
				return pc.Pages > 1 ? "page " + (pc.CurrentPage + 1) + "/" + pc.Pages : pc.CurrentPage > 0 ? "page " + (pc.CurrentPage + 1) : null;
			case UIImageView iv:
				// A tappable image with no image of its own (a nib's icon) shows by its name.
				if (iv.Image?.Name is null)
					return iv.GestureRecognizers is null ? null : "[" + (iv.AccessibilityLabel ?? iv.AccessibilityIdentifier ?? name) + "]";
				return "(image " + iv.Image.Name + ")";
			case UIRefreshControl r:
				return r.Refreshing ? "(refreshing...)" : null;
			case UITableViewCell cell:
				return "- " + (cell.Selected ? "(selected) " : "") + "row";
			case UICollectionViewCell ccell:
				return "- " + (ccell.Selected ? "(selected) " : "") + "item";
			case WebKit.WKWebView web:
				return "web " + (web.IsLoading ? "(loading...) " : "") + (string.IsNullOrEmpty (web.PageText) ? "" : Quote (web.PageText.Length > 600 ? web.PageText.Substring (0, 600) + "..." : web.PageText));
			case MapKit.MKMapView map:
				return $"map ({map.Region.Center.Latitude:0.####}, {map.Region.Center.Longitude:0.####})";
			case MapKit.MKAnnotationView av:
				return "pin " + (av.Annotation?.Title ?? av.Annotation?.Coordinate.ToString ()) + (av.Selected ? " (selected)" : "");
			case UITableView tv:
				return "list";
			case UICollectionView cv:
				return "grid";
			case UIScrollView sv when view.GetType () == typeof (UIScrollView):
				return null;
			}
			var type = view.GetType ();
			bool plain = type.Assembly == typeof (UIView).Assembly;
			if (view.GestureRecognizers is not null || HasOwnTouchHandling (type))
				return "[" + (view.AccessibilityLabel ?? view.AccessibilityIdentifier ?? name) + "]";
			if (!plain && !string.IsNullOrEmpty (view.AccessibilityLabel))
				return "(" + view.AccessibilityLabel + ")";
			return null;
		}

		static bool HasOwnTouchHandling (Type type)
		{
			var m = type.GetMethod ("TouchesEnded", new [] { typeof (NSSet), typeof (UIEvent) });
			return m is not null && m.DeclaringType.Assembly != typeof (UIView).Assembly;
		}

		// What a tap on the view does, or null when nothing in it answers a touch.
		static Action TapAction (UIView view)
		{
			if (!view.UserInteractionEnabled && !(view is UILabel) && !(view is UIImageView))
				return null;
			switch (view) {
			case UIControl c:
				return () => { lastTapped = new WeakReference<UIView> (c); if (!(c.Enabled && RecognizersTake (c))) c.Tap (); };
			case UISearchBar s:
				return () => { lastTapped = new WeakReference<UIView> (s.SearchTextField); s.SearchTextField.Tap (); };
			case UITextView t when t.Editable:
				return () => { lastTapped = new WeakReference<UIView> (t); t.BecomeFirstResponder (); };
			case UITableViewCell cell:
				return () => Touch (cell, () => FindAncestor<UITableView> (cell)?.TapRow (cell));
			case MapKit.MKAnnotationView av when av.Annotation is not null:
				return () => FindAncestor<MapKit.MKMapView> (av)?.TapAnnotation (av.Annotation);
			case UICollectionViewCell ccell:
				return () => Touch (ccell, () => FindAncestor<UICollectionView> (ccell)?.TapItem (ccell));
			}
			if (view.GestureRecognizers is not null && view.UserInteractionEnabled)
				return () => Touch (view, null);
			if (HasOwnTouchHandling (view.GetType ()) && view.UserInteractionEnabled)
				return () => Touch (view, null);
			return null;
		}

		// A control's own tap recognizers take a touch before the control does.
		static bool RecognizersTake (UIView view)
		{
			var point = new CGPoint (view.Bounds.Width / 2, view.Bounds.Height / 2);
			bool handled = false;
			if (view.GestureRecognizers is UIGestureRecognizer [] recognizers)
				foreach (var g in recognizers)
					if (g is UITapGestureRecognizer && g.Fire (point))
						handled = handled || g.CancelsTouchesInView;
			if (handled)
				Invalidate ();
			return handled;
		}

		static T FindAncestor<T> (UIView view) where T : UIView
		{
			for (var v = view.Superview; v is not null; v = v.Superview)
				if (v is T t)
					return t;
			return null;
		}

		// A touch on a view: its gesture recognizers fire, else its touch methods run; a cell's
		// selection follows unless a recognizer took the touch.
		static void Touch (UIView view, Action select)
		{
			lastTapped = new WeakReference<UIView> (view);
			var point = new CGPoint (view.Bounds.Width / 2, view.Bounds.Height / 2);
			bool handled = false;
			// Only tap and long-press recognizers fire, at the centre of the bounds, and only
			// those on the view and its direct superview, because the loop breaks after the
			// superview; UIKit offers a touch to the recognizers of every ancestor.
			for (var v = view; v is not null && !handled; v = v.Superview) {
				if (v.GestureRecognizers is UIGestureRecognizer [] recognizers)
					foreach (var g in recognizers)
						if ((g is UITapGestureRecognizer || g is UILongPressGestureRecognizer) && g.Fire (point))
							handled = handled || g.CancelsTouchesInView;
				if (v != view)
					break;
			}
			if (!handled && select is null) {
				// The tapped view itself gets one began and one ended touch at its centre, with no
				// moved phase and no hit testing down to a deeper subview, as UIKit would do.
				var touch = new UITouch (view, point, UITouchPhase.Began);
				var touches = new NSSet (touch);
				var evt = new UIEvent (touches);
				view.TouchesBegan (touches, evt);
				view.TouchesEnded (new NSSet (new UITouch (view, point, UITouchPhase.Ended)), evt);
			}
			if (!handled)
				select?.Invoke ();
			Invalidate ();
		}

		static void Handle (string command)
		{
			var space = command.IndexOf (' ');
			var verb = (space < 0 ? command : command.Substring (0, space)).ToLowerInvariant ();
			var arg = space < 0 ? "" : command.Substring (space + 1).Trim ();
			try {
				switch (verb) {
				case "tap":
					Tap (arg);
					break;
				case "type":
					TypeText (arg);
					break;
				case "clear":
					(Editing () as UITextField)?.Clear ();
					break;
				case "return":
				case "enter":
					switch (Editing ()) {
					case UITextField f: f.Return (); break;
					case UITextView t: t.Type ("\n"); break;
					}
					break;
				case "back":
					if (!Back ())
						Notice ("no back button on this screen");
					break;
				case "tab":
					Tab (arg);
					break;
				case "pick": {
					var parts = arg.Split (' ', 2, StringSplitOptions.RemoveEmptyEntries);
					if (parts.Length == 2 && Find (parts [0]) is UIPickerView picker && int.TryParse (parts [1], out var row))
						picker.Pick (row, 0);
					else
						Notice ("usage: pick <picker element> <row>");
					break;
				}
				case "date": {
					var parts = arg.Split (' ', 2, StringSplitOptions.RemoveEmptyEntries);
					if (parts.Length < 2 || !(Find (parts [0]) is UIDatePicker dp) || !dp.TypeDate (parts [1]))
						Notice ("usage: date <date picker element> <yyyy-mm-dd [hh:mm]>");
					break;
				}
				case "scroll":
					(Find (arg) as UIScrollView ?? FirstOf<UIScrollView> ())?.ScrollBy (UIScreen.MainScreen.Bounds.Height);
					break;
				case "refresh": {
					var sv = Find (arg) as UIScrollView ?? FirstOf<UIScrollView> (s => s.RefreshControl is not null);
					if (sv?.RefreshControl is UIRefreshControl rc)
						rc.Pull ();
					else
						Notice ("nothing to refresh");
					break;
				}
				case "background":
					UIApplication.SharedApplication?.EnterBackground ();
					break;
				case "foreground":
					UIApplication.SharedApplication?.EnterForeground ();
					break;
				case "show":
					lastScreen = null;
					break;
				case "quit":
				case "exit":
					MainLoop.Stop ();
					break;
				default:
					Notice ("commands: tap <n|text>, type <text>, clear, return, back, tab <n|title>, pick <n> <row>, date <n> <date>, scroll <n>, refresh <n>, background, foreground, show, quit");
					break;
				}
			} finally {
				// The screen after each command, as the user sees the result of a touch.
				Invalidate ();
				Refresh ();
			}
		}

		static UIView Editing () => UIResponder.FirstResponder as UIView ?? (lastTapped is not null && lastTapped.TryGetTarget (out var v) ? v : null);

		static void TypeText (string text)
		{
			switch (Editing ()) {
			case UITextField f:
				f.Type (text);
				break;
			case UITextView t:
				t.Type (text);
				break;
			case UIDatePicker dp:
				dp.TypeDate (text);
				break;
			default:
				Notice ("no text field is being edited: tap one first");
				break;
			}
		}

		// The element a command names: its number on the screen, else the first whose caption
		// shows the text (an exact match first).
		static int IndexOf (string arg)
		{
			if (int.TryParse (arg, out var n) && n >= 1 && n <= targets.Count)
				return n - 1;
			for (int i = 0; i < captions.Count; i++)
				if (string.Equals (Strip (captions [i]), arg, StringComparison.OrdinalIgnoreCase))
					return i;
			for (int i = 0; i < captions.Count; i++)
				if (captions [i].IndexOf (arg, StringComparison.OrdinalIgnoreCase) >= 0)
					return i;
			return -1;
		}

		static string Strip (string caption) => caption.Trim ('"', '[', ']', ' ');

		static object Find (string arg)
		{
			if (lastScreen is null)
				Refresh ();
			int i = IndexOf (arg);
			return i < 0 ? null : elements [i];
		}

		static T FirstOf<T> (Func<T, bool> where = null) where T : UIView => elements.OfType<T> ().FirstOrDefault (e => where is null || where (e));

		static void Tap (string arg)
		{
			if (lastScreen is null)
				Refresh ();
			int i = IndexOf (arg);
			if (i < 0) {
				// Text shown by a label inside a tappable element: tap that element.
				var window = UIApplication.SharedApplication?.KeyWindow;
				var label = window is null ? null : FindLabel (window, arg);
				Action action = null;
				for (var v = (UIView) label; v is not null && action is null; v = v.Superview)
					action = TapAction (v);
				if (action is null) {
					Notice ("nothing to tap called '" + arg + "'");
					return;
				}
				action ();
				return;
			}
			// A segmented control's segment is tapped by its title.
			if (elements [i] is UISegmentedControl seg && seg.Enabled) {
				int segment = seg.Segments.ToList ().FindIndex (t => string.Equals (t, arg, StringComparison.OrdinalIgnoreCase));
				if (segment >= 0) {
					seg.SelectSegment (segment);
					return;
				}
			}
			targets [i] ();
		}

		static UILabel FindLabel (UIView view, string text)
		{
			if (view.Hidden)
				return null;
			if (view is UILabel l && l.Text is not null && l.Text.IndexOf (text, StringComparison.OrdinalIgnoreCase) >= 0)
				return l;
			foreach (var c in view.SubviewList.ToArray ()) {
				var found = FindLabel (c, text);
				if (found is not null)
					return found;
			}
			return null;
		}

		static bool Back ()
		{
			var window = UIApplication.SharedApplication?.KeyWindow;
			if (window is null)
				return false;
			var top = TopController (window);
			foreach (var nav in Navigations (top))
				if (nav.GoBack ())
					return true;
			// A presented screen with no back or close control of its own: the user swipes it down.
			return window.Presented.Count > 0 && !(top is UIAlertController) && !HasWayOut (top) && top.SwipeDown ();
		}

		// Whether a presented screen shows its own way out: a bar button or control named for
		// closing, cancelling, going back or dismissing.
		static bool HasWayOut (UIViewController vc)
		{
			foreach (var nav in Navigations (vc)) {
				var item = nav.TopViewController?.NavigationItem;
				if (nav.NavigationBarHidden || item is null)
					continue;
				if (item.LeftBarButtonItems.Concat (item.RightBarButtonItems).Any (b => !b.IsSpace && !b.Hidden && NamesWayOut (b.Caption)))
					return true;
			}
			return vc.IsViewLoaded && HasWayOut (vc.View);
		}

		static bool HasWayOut (UIView view)
		{
			if (view is null || view.Hidden || view.Alpha <= 0.01f)
				return false;
			if (TapAction (view) is not null && NamesWayOut (Element (view) + " " + view.AccessibilityIdentifier))
				return true;
			return view.SubviewList.ToArray ().Any (HasWayOut);
		}

		static bool NamesWayOut (string caption) => caption is not null &&
			System.Text.RegularExpressions.Regex.IsMatch (System.Text.RegularExpressions.Regex.Replace (caption, "([a-z])([A-Z])", "$1 $2").Replace ('_', ' '),
				@"\b(close|cancel|back|dismiss)\b", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

		// The navigation controllers on screen, innermost first.
		static IEnumerable<UINavigationController> Navigations (UIViewController vc)
		{
			if (vc is null)
				yield break;
			if (vc is UITabBarController tabs)
				foreach (var n in Navigations (tabs.SelectedViewController))
					yield return n;
			if (vc is UINavigationController nav) {
				foreach (var n in Navigations (nav.TopViewController))
					yield return n;
				yield return nav;
			}
			foreach (var child in vc.ChildViewControllers)
				if (child is UINavigationController || child is UITabBarController)
					if (child.IsViewLoaded && vc.IsViewLoaded && child.View.IsDescendantOfView (vc.View))
						foreach (var n in Navigations (child))
							yield return n;
		}

		static void Tab (string arg)
		{
			var window = UIApplication.SharedApplication?.KeyWindow;
			var tabs = Tabs (window?.RootViewController);
			if (tabs?.ViewControllers is not UIViewController [] vcs) {
				Notice ("no tab bar on this screen");
				return;
			}
			if (int.TryParse (arg, out var n) && n >= 1 && n <= vcs.Length) {
				tabs.TapTab (n - 1);
				return;
			}
			for (int i = 0; i < vcs.Length; i++)
				if (TabTitle (vcs [i]).IndexOf (arg, StringComparison.OrdinalIgnoreCase) >= 0) {
					tabs.TapTab (i);
					return;
				}
			Notice ("no tab '" + arg + "'");
		}

		static UITabBarController Tabs (UIViewController vc)
		{
			if (vc is null)
				return null;
			if (vc is UITabBarController t)
				return t;
			if (vc is UINavigationController nav)
				foreach (var c in nav.ViewControllers.Reverse ())
					if (Tabs (c) is UITabBarController inner)
						return inner;
			foreach (var c in vc.ChildViewControllers)
				if (Tabs (c) is UITabBarController inner)
					return inner;
			return null;
		}
	}
}
