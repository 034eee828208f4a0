// Stand-in for UIKit's container controllers (UINavigationController, UITabBarController) and
// dialogs (UIAlertController, UIAlertView, UIActivityViewController). The navigation stack and
// the tabs are kept, and the child on top gets the appear/disappear calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
	/// <summary>
	/// Keeps a navigation stack and a tab list, puts the view of the top or selected child into a
	/// container view, and sends that child the appearance calls only while the controller itself
	/// is shown. Push, pop, replace and tab selection all go through one switch routine that first
	/// changes the list and then the views. Device input comes in through GoBack, TapTab, Choose
	/// and Click.
	/// </summary>
	public interface IUINavigationControllerDelegate : INativeObject
	{
		[Export ("navigationController:willShowViewController:animated:")]
		void WillShowViewController (UINavigationController navigationController, UIViewController viewController, bool animated) { }
		[Export ("navigationController:didShowViewController:animated:")]
		void DidShowViewController (UINavigationController navigationController, UIViewController viewController, bool animated) { }
	}

	[Register ("UINavigationController", true)]
	public class UINavigationController : UIViewController
	{
		readonly List<UIViewController> stack = new List<UIViewController> ();
		readonly UINavigationBar navigationBar = new UINavigationBar ();
		readonly UIToolbar toolbar = new UIToolbar ();
		readonly UIView container = new UIView ();
		bool navigationBarHidden;

		public UINavigationController () { Init (); }
		public UINavigationController (UIViewController rootViewController) { Init (); PushViewController (rootViewController, false); }
		/// <summary>
		/// Both types are ignored here and the stock bar and toolbar are kept, whereas UIKit builds
		/// the bar and toolbar from these subclasses.
		/// </summary>
		public UINavigationController (Type navigationBarType, Type toolbarType) { Init (); }
		public UINavigationController (string nibName, NSBundle bundle) : base (nibName, bundle) { Init (); }
		public UINavigationController (NSCoder coder) : base (coder) { Init (); }
		protected UINavigationController (NSObjectFlag t) : base (t) { Init (); }
		protected internal UINavigationController (NativeHandle handle) : base (handle) { Init (); }

		void Init ()
		{
			navigationBar.Owner = new WeakReference<UINavigationController> (this);
			toolbar.Hidden = true;
		}

		public override void LoadView ()
		{
			var root = new UIView (UIScreen.MainScreen.Bounds);
			root.AddSubview (navigationBar);
			container.Frame = root.Bounds;
			container.AutoresizingMask = UIViewAutoresizing.FlexibleDimensions;
			root.AddSubview (container);
			root.AddSubview (toolbar);
			View = root;
			ShowTop ();
		}

		public virtual UINavigationBar NavigationBar => navigationBar;

		public virtual UIToolbar Toolbar => toolbar;

		public virtual UIViewController [] ViewControllers {
			get => stack.ToArray ();
			set => SetViewControllers (value, false);
		}

		public virtual UIViewController TopViewController => stack.LastOrDefault ();

		public virtual UIViewController VisibleViewController => TopViewController?.PresentedViewController ?? TopViewController;

		public virtual bool NavigationBarHidden {
			get => navigationBarHidden;
			set { navigationBarHidden = value; navigationBar.Hidden = value; }
		}

		public virtual void SetNavigationBarHidden (bool hidden, bool animated) => NavigationBarHidden = hidden;

		public virtual bool ToolbarHidden { get => toolbar.Hidden; set => toolbar.Hidden = value; }

		public virtual void SetToolbarHidden (bool hidden, bool animated) => ToolbarHidden = hidden;

		public virtual bool HidesBarsOnSwipe { get; set; }

		public virtual bool HidesBarsOnTap { get; set; }

		public virtual UIGestureRecognizer InteractivePopGestureRecognizer { get; } = new UIPanGestureRecognizer ();

		public NSObject WeakDelegate { get; set; }

		public IUINavigationControllerDelegate Delegate { get => WeakDelegate as IUINavigationControllerDelegate; set => WeakDelegate = value as NSObject; }

		internal override IEnumerable<UIViewController> VisibleChildren => TopViewController is null ? Enumerable.Empty<UIViewController> () : new [] { TopViewController };

		public override UIViewController PresentedViewController => base.PresentedViewController;

		// Puts the top controller's view in the content area.
		void ShowTop ()
		{
			if (!IsViewLoaded)
				return;
			foreach (var v in container.Subviews)
				v.RemoveFromSuperview ();
			var top = TopViewController;
			if (top is not null) {
				top.View.Frame = container.Bounds;
				container.AddSubview (top.View);
			}
			DeviceScreen.Invalidate ();
		}

		// Moves from one top controller to another, with the appearance calls when on screen.
		void Switch (UIViewController from, Action change, bool animated)
		{
			var shown = IsShown;
			change ();
			var to = TopViewController;
			if (from == to) {
				ShowTop ();
				return;
			}
			Delegate?.WillShowViewController (this, to, animated);
			if (shown) {
				from?.BeginAppearanceTransition (false, animated);
				to?.BeginAppearanceTransition (true, animated);
			}
			ShowTop ();
			if (shown) {
				from?.EndAppearanceTransition ();
				to?.EndAppearanceTransition ();
			}
			if (to is not null)
				Delegate?.DidShowViewController (this, to, animated);
		}

		public virtual void PushViewController (UIViewController viewController, bool animated)
		{
			if (viewController is null)
				throw new ArgumentNullException (nameof (viewController));
			if (stack.Contains (viewController))
				throw new InvalidOperationException ("Pushing the same view controller instance more than once is not supported");
			var from = TopViewController;
			viewController.IsMovingToParentViewController = true;
			Switch (from, () => {
				AddChildViewController (viewController);
				stack.Add (viewController);
			}, animated);
			viewController.IsMovingToParentViewController = false;
			viewController.DidMoveToParentViewController (this);
		}

		public virtual UIViewController PopViewController (bool animated)
		{
			if (stack.Count < 2)
				return null;
			var top = stack [stack.Count - 1];
			top.IsMovingFromParentViewController = true;
			Switch (top, () => stack.RemoveAt (stack.Count - 1), animated);
			top.WillMoveToParentViewController (null);
			top.RemoveFromParentViewController ();
			top.IsMovingFromParentViewController = false;
			return top;
		}

		public virtual UIViewController [] PopToRootViewController (bool animated) => stack.Count == 0 ? null : PopToViewController (stack [0], animated);

		public virtual UIViewController [] PopToViewController (UIViewController viewController, bool animated)
		{
			int i = stack.IndexOf (viewController);
			if (i < 0)
				return null;
			var removed = stack.Skip (i + 1).ToArray ();
			if (removed.Length == 0)
				return removed;
			var top = TopViewController;
			Switch (top, () => stack.RemoveRange (i + 1, removed.Length), animated);
			foreach (var r in removed)
				r.RemoveFromParentViewController ();
			return removed;
		}

		public virtual void SetViewControllers (UIViewController [] controllers, bool animated)
		{
			var from = TopViewController;
			var list = (controllers ?? Array.Empty<UIViewController> ()).ToList ();
			Switch (from, () => {
				stack.Clear ();
				stack.AddRange (list);
				ReplaceChildren (list);
			}, animated);
		}

		// The back button from the device.
		internal bool GoBack ()
		{
			if (stack.Count < 2 || TopViewController.NavigationItem.HidesBackButton)
				return false;
			var item = TopViewController.NavigationItem;
			if (item.LeftBarButtonItem is not null && !item.LeftItemsSupplementBackButton)
				return false;
			PopViewController (true);
			return true;
		}
	}

	public interface IUITabBarControllerDelegate : INativeObject
	{
		[Export ("tabBarController:shouldSelectViewController:")]
		bool ShouldSelectViewController (UITabBarController tabBarController, UIViewController viewController) => true;
		[Export ("tabBarController:didSelectViewController:")]
		void ViewControllerSelected (UITabBarController tabBarController, UIViewController viewController) { }
	}

	public class UITabBarSelectionEventArgs : EventArgs
	{
		public UITabBarSelectionEventArgs (UIViewController viewController) { ViewController = viewController; }
		public UIViewController ViewController { get; set; }
	}

	[Register ("UITabBarController", true)]
	public class UITabBarController : UIViewController, IUITabBarDelegate
	{
		readonly List<UIViewController> tabs = new List<UIViewController> ();
		readonly UITabBar tabBar = new UITabBar ();
		readonly UIView container = new UIView ();
		nint selectedIndex = -1;

		public UITabBarController () { }
		public UITabBarController (string nibName, NSBundle bundle) : base (nibName, bundle) { }
		public UITabBarController (NSCoder coder) : base (coder) { }
		protected UITabBarController (NSObjectFlag t) : base (t) { }
		protected internal UITabBarController (NativeHandle handle) : base (handle) { }

		public override void LoadView ()
		{
			var root = new UIView (UIScreen.MainScreen.Bounds);
			container.Frame = root.Bounds;
			container.AutoresizingMask = UIViewAutoresizing.FlexibleDimensions;
			root.AddSubview (container);
			root.AddSubview (tabBar);
			tabBar.Delegate = this;
			View = root;
			ShowSelected ();
		}

		public virtual UITabBar TabBar => tabBar;

		public virtual UIViewController [] ViewControllers {
			get => tabs.Count == 0 ? null : tabs.ToArray ();
			set => SetViewControllers (value, false);
		}

		public virtual void SetViewControllers (UIViewController [] viewControllers, bool animated)
		{
			var from = SelectedViewController;
			tabs.Clear ();
			if (viewControllers is not null)
				tabs.AddRange (viewControllers);
			ReplaceChildren (tabs);
			tabBar.Items = tabs.Select (t => t.TabBarItem).ToArray ();
			var index = from is not null && tabs.Contains (from) ? tabs.IndexOf (from) : tabs.Count > 0 ? 0 : -1;
			SelectTab (from, index, animated);
		}

		public virtual UIViewController SelectedViewController {
			get => selectedIndex >= 0 && selectedIndex < tabs.Count ? tabs [(int) selectedIndex] : null;
			set {
				int i = tabs.IndexOf (value);
				if (i >= 0)
					SelectedIndex = i;
			}
		}

		public virtual nint SelectedIndex {
			get => selectedIndex;
			set {
				if (value < 0 || value >= tabs.Count)
					return;
				SelectTab (SelectedViewController, value, false);
			}
		}

		/// <summary>
		/// Always null in this stub; UIKit gives the navigation controller behind the More tab.
		/// </summary>
		public virtual UINavigationController MoreNavigationController => null;

		public virtual UIViewController [] CustomizableViewControllers { get; set; }

		public NSObject WeakDelegate { get; set; }

		public IUITabBarControllerDelegate Delegate { get => WeakDelegate as IUITabBarControllerDelegate; set => WeakDelegate = value as NSObject; }

		public event EventHandler<UITabBarSelectionEventArgs> ViewControllerSelected;

		public Func<UITabBarController, UIViewController, bool> ShouldSelectViewController { get; set; }

		internal override IEnumerable<UIViewController> VisibleChildren => SelectedViewController is null ? Enumerable.Empty<UIViewController> () : new [] { SelectedViewController };

		public virtual void ItemSelected (UITabBar tabbar, UITabBarItem item) { }

		void SelectTab (UIViewController from, nint index, bool animated)
		{
			var shown = IsShown;
			selectedIndex = index;
			var to = SelectedViewController;
			tabBar.SelectedItem = to?.TabBarItem;
			if (from == to) {
				ShowSelected ();
				return;
			}
			if (shown) {
				if (from is not null && tabs.Contains (from) || from?.IsShown == true)
					from.BeginAppearanceTransition (false, animated);
				to?.BeginAppearanceTransition (true, animated);
			}
			ShowSelected ();
			if (shown) {
				from?.EndAppearanceTransition ();
				to?.EndAppearanceTransition ();
			}
		}

		void ShowSelected ()
		{
			if (!IsViewLoaded)
				return;
			foreach (var v in container.Subviews)
				v.RemoveFromSuperview ();
			var to = SelectedViewController;
			if (to is not null) {
				to.View.Frame = container.Bounds;
				container.AddSubview (to.View);
			}
			DeviceScreen.Invalidate ();
		}

		// A tap on a tab from the device: the delegate may refuse, then the bar reports the
		// item and the tab is selected.
		internal void TapTab (int index)
		{
			if (index < 0 || index >= tabs.Count)
				return;
			var vc = tabs [index];
			if (ShouldSelectViewController is not null && !ShouldSelectViewController (this, vc))
				return;
			if (Delegate is not null && !Delegate.ShouldSelectViewController (this, vc))
				return;
			ItemSelected (tabBar, vc.TabBarItem);
			if (index == selectedIndex && vc is UINavigationController nav)
				nav.PopToRootViewController (true);
			SelectedIndex = index;
			Delegate?.ViewControllerSelected (this, vc);
			ViewControllerSelected?.Invoke (this, new UITabBarSelectionEventArgs (vc));
		}
	}

	[Register ("UIAlertAction", true)]
	public class UIAlertAction : NSObject
	{
		UIAlertAction () { }

		public static UIAlertAction Create (string title, UIAlertActionStyle style, Action<UIAlertAction> handler) => new UIAlertAction { Title = title, Style = style, Handler = handler };

		public string Title { get; private set; }
		public UIAlertActionStyle Style { get; private set; }
		public bool Enabled { get; set; } = true;
		internal Action<UIAlertAction> Handler { get; private set; }
	}

	[Register ("UIAlertController", true)]
	public class UIAlertController : UIViewController
	{
		readonly List<UIAlertAction> actions = new List<UIAlertAction> ();
		readonly List<UITextField> textFields = new List<UITextField> ();

		public UIAlertController () { }
		protected internal UIAlertController (NativeHandle handle) : base (handle) { }

		public static UIAlertController Create (string title, string message, UIAlertControllerStyle preferredStyle) =>
			new UIAlertController { Title = title, Message = message, PreferredStyle = preferredStyle, ModalPresentationStyle = UIModalPresentationStyle.OverFullScreen };

		public virtual string Message { get; set; }
		public virtual UIAlertControllerStyle PreferredStyle { get; private set; }
		public virtual UIAlertAction [] Actions => actions.ToArray ();
		public virtual UITextField [] TextFields => textFields.Count == 0 ? null : textFields.ToArray ();
		public virtual UIAlertAction PreferredAction { get; set; }
		public virtual NSAttributedString AttributedTitle { get; set; }
		public virtual NSAttributedString AttributedMessage { get; set; }

		public virtual void AddAction (UIAlertAction action)
		{
			if (action is not null)
				actions.Add (action);
		}

		/// <summary>
		/// PreferredStyle is not checked here, while UIKit throws when a text field is added to an
		/// action sheet.
		/// </summary>
		public virtual void AddTextField (Action<UITextField> configurationHandler)
		{
			var field = new UITextField ();
			configurationHandler?.Invoke (field);
			textFields.Add (field);
			View.AddSubview (field);
		}

		public override void LoadView ()
		{
			View = new UIView (UIScreen.MainScreen.Bounds);
		}

		// Choosing an action from the device: the alert closes, then the handler runs.
		internal void Choose (UIAlertAction action)
		{
			if (!action.Enabled)
				return;
			DismissViewController (true, () => action.Handler?.Invoke (action));
		}
	}

	public class UIButtonEventArgs : EventArgs
	{
		public UIButtonEventArgs (nint buttonIndex) { ButtonIndex = buttonIndex; }
		public nint ButtonIndex { get; set; }
	}

	public interface IUIAlertViewDelegate : INativeObject
	{
		[Export ("alertView:clickedButtonAtIndex:")]
		void Clicked (UIAlertView alertview, nint buttonIndex) { }
		[Export ("alertView:didDismissWithButtonIndex:")]
		void Dismissed (UIAlertView alertView, nint buttonIndex) { }
	}

	[Register ("UIAlertView", true)]
	public class UIAlertView : UIView
	{
		readonly List<string> buttons = new List<string> ();

		public UIAlertView () { }

		public UIAlertView (string title, string message, IUIAlertViewDelegate del, string cancelButtonTitle, params string [] otherButtons)
		{
			Title = title;
			Message = message;
			Delegate = del;
			if (cancelButtonTitle is not null) {
				CancelButtonIndex = buttons.Count;
				buttons.Add (cancelButtonTitle);
			}
			if (otherButtons is not null)
				buttons.AddRange (otherButtons.Where (b => b is not null));
		}

		public virtual string Title { get; set; }
		public virtual string Message { get; set; }
		public virtual nint CancelButtonIndex { get; set; } = -1;
		public virtual nint ButtonCount => buttons.Count;
		public virtual bool Visible { get; private set; }
		public virtual UIAlertViewStyle AlertViewStyle { get; set; }
		public IUIAlertViewDelegate Delegate { get; set; }

		public event EventHandler<UIButtonEventArgs> Clicked;
		public event EventHandler<UIButtonEventArgs> Dismissed;

		public virtual nint AddButton (string title)
		{
			buttons.Add (title);
			return buttons.Count - 1;
		}

		public virtual string ButtonTitle (nint index) => buttons [(int) index];

		internal IReadOnlyList<string> Buttons => buttons;

		public virtual void Show ()
		{
			Visible = true;
			DeviceScreen.OpenAlert (this);
		}

		public virtual void DismissWithClickedButtonIndex (nint index, bool animated)
		{
			Visible = false;
			DeviceScreen.CloseAlert (this);
			Dismissed?.Invoke (this, new UIButtonEventArgs (index));
			Delegate?.Dismissed (this, index);
		}

		internal void Click (int index)
		{
			Clicked?.Invoke (this, new UIButtonEventArgs (index));
			Delegate?.Clicked (this, index);
			DismissWithClickedButtonIndex (index, true);
		}
	}

	[Register ("UIActivityViewController", true)]
	public class UIActivityViewController : UIViewController
	{
		/// <summary>
		/// The applicationActivities argument is ignored in this stub, while UIKit offers those
		/// custom activities in the sheet.
		/// </summary>
		public UIActivityViewController (NSObject [] activityItems, UIActivity [] applicationActivities)
		{
			ActivityItems = activityItems;
		}

		public NSObject [] ActivityItems { get; }
		public NSString [] ExcludedActivityTypes { get; set; }
		public UIActivityViewControllerCompletion CompletionWithItemsHandler { get; set; }
	}

	public delegate void UIActivityViewControllerCompletion (NSString activityType, bool completed, NSExtensionItem [] returnedItems, NSError error);

	public class UIActivity : NSObject { }

	public class NSExtensionItem : NSObject { }
}
