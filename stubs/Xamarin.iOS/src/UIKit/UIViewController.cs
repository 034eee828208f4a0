// Stand-in for UIKit.UIViewController: loads its view on first use (LoadView, then ViewDidLoad),
// calls the appear/disappear methods as it is shown or covered, presents and dismisses modal
// controllers, and keeps its children.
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
	enum AppearState { Disappeared, Appearing, Appeared, Disappearing }

	[Register ("UIViewController", true)]
	public class UIViewController : UIResponder, IUITraitEnvironment
	{
		UIView view;
		UINavigationItem navigationItem;
		UITabBarItem tabBarItem;
		string title;
		readonly List<UIViewController> children = new List<UIViewController> ();
		WeakReference<UIViewController> parent, presenting;
		UIViewController presented;
		UIPresentationController presentationController;
		AppearState appearState;
		bool loadingView;

		public UIViewController () { }

		public UIViewController (string nibName, NSBundle bundle)
		{
			NibName = nibName;
			NibBundle = bundle;
		}

		/// <summary>
		/// The coder is ignored here, so nothing is decoded into the controller, unlike UIKit,
		/// which restores the archived state from it.
		/// </summary>
		public UIViewController (NSCoder coder) { }

		protected UIViewController (NSObjectFlag t) : base (t) { }

		protected internal UIViewController (NativeHandle handle) : base (handle) { }

		public virtual string NibName { get; }

		public virtual NSBundle NibBundle { get; }

		/// <summary>
		/// Always null in this stub, even for a controller made by UIStoryboard, unlike UIKit,
		/// which returns the storyboard the controller was loaded from.
		/// </summary>
		public virtual UIStoryboard Storyboard => null;

		public virtual UIView View {
			get {
				if (view is null && !loadingView) {
					loadingView = true;
					try {
						LoadView ();
						if (view is null)
							View = new UIView (UIScreen.MainScreen.Bounds);
					} finally {
						loadingView = false;
					}
					ViewDidLoad ();
				}
				return view;
			}
			set {
				if (view is not null && view.ViewController == this)
					view.OwnerController = null;
				view = value;
				if (value is not null)
					value.OwnerController = new WeakReference<UIViewController> (this);
			}
		}

		public virtual bool IsViewLoaded => view is not null;

		public virtual UIView ViewIfLoaded => view;

		// Without a nib the view is a plain view; the outlets a nib would have connected are
		// filled with new views of their declared types (see NibLoader).
		public virtual void LoadView ()
		{
			// A controller of a native library makes its own view.
			if (Runtime.TrySendNative (this, "loadView", out _))
				return;
			var root = new UIView (UIScreen.MainScreen.Bounds);
			View = root;
			NibLoader.FillOutlets (this, root);
		}

		public virtual void LoadViewIfNeeded () => _ = View;

		public virtual void ViewDidLoad ()
		{
			Runtime.TrySendNative (this, "viewDidLoad", out _);
		}
		public virtual void ViewWillAppear (bool animated) { }
		public virtual void ViewDidAppear (bool animated) { }
		public virtual void ViewWillDisappear (bool animated) { }
		public virtual void ViewDidDisappear (bool animated) { }
		public virtual void ViewWillLayoutSubviews () { }
		public virtual void ViewDidLayoutSubviews () { }
		public virtual void ViewSafeAreaInsetsDidChange () { }
		public virtual void ViewLayoutMarginsDidChange () { }
		public virtual void UpdateViewConstraints () { }
		public virtual void DidReceiveMemoryWarning () { }
		public virtual void ViewWillTransitionToSize (CGSize toSize, IUIViewControllerTransitionCoordinator coordinator) { }
		public virtual void TraitCollectionDidChange (UITraitCollection previousTraitCollection) { }
		public virtual void WillMoveToParentViewController (UIViewController parent) { }
		public virtual void DidMoveToParentViewController (UIViewController parent) { }
		public virtual void SetEditing (bool editing, bool animated) => Editing = editing;

		public virtual bool Editing { get; set; }

		public virtual string Title {
			get => title;
			set {
				title = value;
				if (navigationItem is not null)
					navigationItem.Title = value;
				if (tabBarItem is not null && tabBarItem.Title is null)
					tabBarItem.Title = value;
				DeviceScreen.Invalidate ();
			}
		}

		public virtual UINavigationItem NavigationItem => navigationItem ??= new UINavigationItem (title);

		public virtual UITabBarItem TabBarItem {
			get => tabBarItem ??= new UITabBarItem (title, null, 0);
			set => tabBarItem = value;
		}

		public virtual UIEdgeInsets AdditionalSafeAreaInsets { get; set; }
		public virtual UIModalPresentationStyle ModalPresentationStyle { get; set; } = UIModalPresentationStyle.Automatic;
		public virtual UIModalTransitionStyle ModalTransitionStyle { get; set; }
		public virtual bool ModalInPresentation { get; set; }
		public virtual bool DefinesPresentationContext { get; set; }
		public virtual bool ProvidesPresentationContextTransitionStyle { get; set; }
		public virtual UIRectEdge EdgesForExtendedLayout { get; set; } = UIRectEdge.All;
		public virtual bool ExtendedLayoutIncludesOpaqueBars { get; set; }
		public virtual bool AutomaticallyAdjustsScrollViewInsets { get; set; } = true;
		public virtual bool HidesBottomBarWhenPushed { get; set; }
		public virtual CGSize PreferredContentSize { get; set; }
		public virtual bool PrefersStatusBarHidden () => false;
		public virtual UIStatusBarStyle PreferredStatusBarStyle () => UIStatusBarStyle.Default;
		public virtual void SetNeedsStatusBarAppearanceUpdate () { }
		public virtual UIInterfaceOrientationMask GetSupportedInterfaceOrientations () => UIInterfaceOrientationMask.AllButUpsideDown;
		public virtual bool ShouldAutorotate () => true;
		public virtual UIUserInterfaceStyle OverrideUserInterfaceStyle { get; set; }
		public virtual UITraitCollection TraitCollection => UITraitCollection.CurrentTraitCollection;
		public virtual IUIViewControllerTransitioningDelegate TransitioningDelegate { get; set; }
		public virtual UIPresentationController PresentationController => presenting is null ? null : presentationController ??= new UIPresentationController (this);
		/// <summary>
		/// A new object is made on each read in this stub, so SourceView or SourceRect set on one
		/// read are gone on the next, unlike UIKit, which keeps one instance per presentation.
		/// </summary>
		public virtual UIPopoverPresentationController PopoverPresentationController => ModalPresentationStyle == UIModalPresentationStyle.Popover ? new UIPopoverPresentationController (this) : null;
		public virtual UISheetPresentationController SheetPresentationController => new UISheetPresentationController (this);
		public virtual NSExtensionContext ExtensionContext => null;
		public bool IsBeingPresented { get; private set; }
		public bool IsBeingDismissed { get; private set; }
		public bool IsMovingToParentViewController { get; internal set; }
		public bool IsMovingFromParentViewController { get; internal set; }

		public override UIResponder NextResponder => view?.Superview ?? (UIResponder) ParentViewController;

		// Containment.
		public virtual UIViewController ParentViewController => parent is not null && parent.TryGetTarget (out var p) ? p : null;

		internal void SetParent (UIViewController p) => parent = p is null ? null : new WeakReference<UIViewController> (p);

		public virtual UIViewController [] ChildViewControllers => children.ToArray ();

		public virtual void AddChildViewController (UIViewController childController)
		{
			if (childController is null || children.Contains (childController))
				return;
			childController.RemoveFromParentViewController ();
			childController.WillMoveToParentViewController (this);
			children.Add (childController);
			childController.SetParent (this);
		}

		public virtual void RemoveFromParentViewController ()
		{
			var p = ParentViewController;
			if (p is null)
				return;
			p.children.Remove (this);
			SetParent (null);
			DidMoveToParentViewController (null);
		}

		internal void ReplaceChildren (IEnumerable<UIViewController> list)
		{
			foreach (var c in children.ToArray ())
				if (!list.Contains (c)) {
					children.Remove (c);
					c.SetParent (null);
				}
			foreach (var c in list)
				if (!children.Contains (c)) {
					c.ParentViewController?.children.Remove (c);
					children.Add (c);
					c.SetParent (this);
				}
		}

		public virtual UINavigationController NavigationController {
			get {
				for (var p = ParentViewController; p is not null; p = p.ParentViewController)
					if (p is UINavigationController nav)
						return nav;
				return null;
			}
		}

		public virtual UITabBarController TabBarController {
			get {
				for (var p = ParentViewController; p is not null; p = p.ParentViewController)
					if (p is UITabBarController tab)
						return tab;
				return null;
			}
		}

		/// <summary>
		/// Always null in this stub, even inside a UISplitViewController, unlike UIKit, which
		/// returns the nearest split view controller among the ancestors.
		/// </summary>
		public virtual UISplitViewController SplitViewController => null;

		// Presentation.
		public virtual UIViewController PresentedViewController => presented ?? ParentViewController?.PresentedViewController;

		public virtual UIViewController PresentingViewController {
			get {
				if (presenting is not null && presenting.TryGetTarget (out var p))
					return p;
				return ParentViewController?.PresentingViewController;
			}
		}

		internal UIViewController OwnPresented => presented;

		internal static bool Covers (UIModalPresentationStyle style) =>
			style == UIModalPresentationStyle.FullScreen || style == UIModalPresentationStyle.CurrentContext || style == UIModalPresentationStyle.Custom;

		UIViewController PresentationRoot ()
		{
			var root = this;
			while (root.ParentViewController is not null)
				root = root.ParentViewController;
			while (root.presented is not null)
				root = root.presented;
			return root;
		}

		public virtual void PresentViewController (UIViewController viewControllerToPresent, bool animated, Action completionHandler)
		{
			if (viewControllerToPresent is null)
				throw new ArgumentNullException (nameof (viewControllerToPresent));
			// Here the new controller is stacked on the top of the chain when this controller
			// already presents one, unlike UIKit, which logs a warning and presents nothing.
			var presenter = PresentationRoot ();
			if (presenter == viewControllerToPresent || viewControllerToPresent.presenting is not null) {
				Console.Error.WriteLine ("Warning: Attempt to present " + viewControllerToPresent.GetType ().Name + " which is already presented");
				return;
			}
			viewControllerToPresent.presenting = new WeakReference<UIViewController> (presenter);
			presenter.presented = viewControllerToPresent;
			bool covers = Covers (viewControllerToPresent.ModalPresentationStyle);
			bool shown = presenter.appearState == AppearState.Appeared || presenter.appearState == AppearState.Appearing;
			viewControllerToPresent.IsBeingPresented = true;
			if (shown && covers)
				presenter.BeginAppearanceTransition (false, animated);
			var window = presenter.View.Window ?? UIApplication.SharedApplication?.KeyWindow;
			_ = viewControllerToPresent.View;
			if (shown)
				viewControllerToPresent.BeginAppearanceTransition (true, animated);
			window?.ShowPresented (viewControllerToPresent);
			if (shown && covers)
				presenter.EndAppearanceTransition ();
			if (shown)
				viewControllerToPresent.EndAppearanceTransition ();
			viewControllerToPresent.IsBeingPresented = false;
			DeviceScreen.Invalidate ();
			if (completionHandler is not null)
				MainLoop.Post (completionHandler);
		}

		public virtual Task PresentViewControllerAsync (UIViewController viewControllerToPresent, bool animated)
		{
			var tcs = new TaskCompletionSource<bool> ();
			PresentViewController (viewControllerToPresent, animated, () => tcs.TrySetResult (true));
			return tcs.Task;
		}

		public virtual void PresentModalViewController (UIViewController modalViewController, bool animated) => PresentViewController (modalViewController, animated, null);

		public virtual void ShowViewController (UIViewController vc, NSObject sender)
		{
			var nav = this as UINavigationController ?? NavigationController;
			if (nav is not null)
				nav.PushViewController (vc, true);
			else
				PresentViewController (vc, true, null);
		}

		public virtual void ShowDetailViewController (UIViewController vc, NSObject sender) => ShowViewController (vc, sender);

		// Dismissing: on the presenter it closes what it presents; on a presented controller it
		// asks its presenter, as UIKit does.
		public virtual void DismissViewController (bool animated, Action completionHandler)
		{
			UIViewController presenter, target;
			var own = PresentationRootUp ();
			if (own.presented is not null) {
				presenter = own;
				target = own.presented;
			} else if (own.presenting is not null && own.presenting.TryGetTarget (out var p)) {
				presenter = p;
				target = own;
			} else {
				if (completionHandler is not null)
					MainLoop.Post (completionHandler);
				return;
			}
			// Everything the target presents goes with it.
			var chain = new List<UIViewController> ();
			for (var c = target; c is not null; c = c.presented)
				chain.Add (c);
			// The chain is on screen when any of it is (the top one; those under it have disappeared).
			bool shown = chain.Any (c => c.IsShown);
			bool covered = chain.Any (c => Covers (c.ModalPresentationStyle));
			foreach (var c in chain) {
				c.IsBeingDismissed = true;
				if (shown)
					c.BeginAppearanceTransition (false, animated);
			}
			if (shown && covered)
				presenter.BeginAppearanceTransition (true, animated);
			var window = target.View.Window ?? UIApplication.SharedApplication?.KeyWindow;
			foreach (var c in Enumerable.Reverse (chain)) {
				window?.HidePresented (c);
				c.presenting = null;
				c.presented = null;
				c.presentationController = null;
			}
			presenter.presented = null;
			foreach (var c in chain) {
				if (shown)
					c.EndAppearanceTransition ();
				c.IsBeingDismissed = false;
			}
			if (shown && covered)
				presenter.EndAppearanceTransition ();
			DeviceScreen.Invalidate ();
			if (completionHandler is not null)
				MainLoop.Post (completionHandler);
		}

		// The user swiping a presented controller down, as on a phone: unless it is modal in
		// presentation it is dismissed, and its presentation controller's delegate hears of it.
		internal bool SwipeDown ()
		{
			if (presenting is null || ModalInPresentation)
				return false;
			var pc = PresentationController;
			DismissViewController (true, null);
			Protocol.Send (pc.WeakDelegate, "presentationControllerDidDismiss:", pc);
			return true;
		}

		UIViewController PresentationRootUp ()
		{
			var root = this;
			while (root.presented is null && root.presenting is null && root.ParentViewController is not null)
				root = root.ParentViewController;
			return root;
		}

		public virtual Task DismissViewControllerAsync (bool animated)
		{
			var tcs = new TaskCompletionSource<bool> ();
			DismissViewController (animated, () => tcs.TrySetResult (true));
			return tcs.Task;
		}

		public virtual void DismissModalViewController (bool animated) => DismissViewController (animated, null);

		// Appearance: will/did appear and disappear, forwarded to the children on screen.
		internal bool IsShown => appearState == AppearState.Appeared || appearState == AppearState.Appearing;

		internal virtual IEnumerable<UIViewController> VisibleChildren =>
			children.Where (c => c.IsViewLoaded && view is not null && c.view.IsDescendantOfView (view));

		public virtual bool ShouldAutomaticallyForwardAppearanceMethods => true;

		public virtual void BeginAppearanceTransition (bool isAppearing, bool animated)
		{
			if (isAppearing) {
				if (appearState == AppearState.Appeared || appearState == AppearState.Appearing)
					return;
				_ = View;
				appearState = AppearState.Appearing;
				ViewWillAppear (animated);
			} else {
				if (appearState == AppearState.Disappeared || appearState == AppearState.Disappearing)
					return;
				appearState = AppearState.Disappearing;
				ViewWillDisappear (animated);
			}
			if (ShouldAutomaticallyForwardAppearanceMethods)
				foreach (var c in VisibleChildren.ToArray ())
					c.BeginAppearanceTransition (isAppearing, animated);
		}

		public virtual void EndAppearanceTransition ()
		{
			if (appearState == AppearState.Appearing) {
				appearState = AppearState.Appeared;
				view?.SetNeedsLayout ();
				// Always false here, whatever was passed to BeginAppearanceTransition, unlike
				// UIKit, which passes the animated flag of the transition.
				ViewDidAppear (false);
			} else if (appearState == AppearState.Disappearing) {
				appearState = AppearState.Disappeared;
				ViewDidDisappear (false);
			} else
				return;
			if (ShouldAutomaticallyForwardAppearanceMethods)
				foreach (var c in VisibleChildren.ToArray ())
					c.EndAppearanceTransition ();
		}

		internal void Appear (bool animated)
		{
			BeginAppearanceTransition (true, animated);
			EndAppearanceTransition ();
		}

		internal void Disappear (bool animated)
		{
			BeginAppearanceTransition (false, animated);
			EndAppearanceTransition ();
		}

		/// <summary>
		/// An empty body in this stub: no segue is made and no unknown identifier is reported,
		/// unlike UIKit, which performs the segue or throws for an identifier the storyboard lacks.
		/// </summary>
		public virtual void PerformSegue (string identifier, NSObject sender) { }

		public virtual void PrepareForSegue (UIStoryboardSegue segue, NSObject sender) { }

		public virtual bool ShouldPerformSegue (string segueIdentifier, NSObject sender) => true;

		public virtual UIViewController ChildViewControllerForStatusBarStyle () => null;

		public virtual void Transition (UIViewController fromViewController, UIViewController toViewController, double duration, UIViewAnimationOptions options, Action animations, UICompletionHandler completionHandler)
		{
			// Duration and options are ignored and the animations run at once in this stub. UIKit
			// animates over the duration and requires both controllers to be children of the
			// receiver.
			var parentView = fromViewController?.View.Superview;
			if (parentView is not null) {
				parentView.AddSubview (toViewController.View);
				animations?.Invoke ();
				fromViewController.View.RemoveFromSuperview ();
			}
			if (completionHandler is not null)
				MainLoop.Post (() => completionHandler (true));
		}
	}

	public interface IUIViewControllerTransitionCoordinator : INativeObject { }

	public interface IUIViewControllerTransitioningDelegate : INativeObject { }

	public class UIStoryboard : NSObject
	{
		public static UIStoryboard FromName (string name, NSBundle storyboardBundleOrNil) => new UIStoryboard { Name = name };
		public string Name { get; private set; }
		/// <summary>
		/// Always a plain UIViewController here, unlike UIKit, which builds the storyboard's
		/// initial controller with its class and view.
		/// </summary>
		public UIViewController InstantiateInitialViewController () => new UIViewController ();
		public UIViewController InstantiateViewController (string identifier) => (UIViewController) NibLoader.CreateObject (NibLoader.FindClass (identifier) ?? typeof (UIViewController));
	}

	public class UIStoryboardSegue : NSObject
	{
		public string Identifier { get; set; }
		public UIViewController SourceViewController { get; set; }
		public UIViewController DestinationViewController { get; set; }
	}

	public class NSExtensionContext : NSObject { }

	public class UIPresentationController : NSObject
	{
		internal UIPresentationController (UIViewController presented) { PresentedViewController = presented; }
		public UIViewController PresentedViewController { get; }
		public UIViewController PresentingViewController => PresentedViewController.PresentingViewController;
		public NSObject WeakDelegate { get; set; }
		public IUIAdaptivePresentationControllerDelegate Delegate { get => WeakDelegate as IUIAdaptivePresentationControllerDelegate; set => WeakDelegate = value as NSObject; }
	}

	public interface IUIAdaptivePresentationControllerDelegate : INativeObject
	{
		[Export ("presentationControllerDidDismiss:")]
		void DidDismiss (UIPresentationController presentationController) { }
	}

	public class UIPopoverPresentationController : UIPresentationController
	{
		internal UIPopoverPresentationController (UIViewController presented) : base (presented) { }
		public UIView SourceView { get; set; }
		public CGRect SourceRect { get; set; }
		public UIBarButtonItem BarButtonItem { get; set; }
		public UIPopoverArrowDirection PermittedArrowDirections { get; set; }
	}

	[Flags]
	public enum UIPopoverArrowDirection : ulong { Up = 1, Down = 2, Left = 4, Right = 8, Any = 15, Unknown = ulong.MaxValue }

	public class UISheetPresentationController : UIPresentationController
	{
		internal UISheetPresentationController (UIViewController presented) : base (presented) { }
		public UISheetPresentationControllerDetent [] Detents { get; set; }
		public bool PrefersGrabberVisible { get; set; }
		public NFloat PreferredCornerRadius { get; set; }
	}

	public class UISheetPresentationControllerDetent : NSObject
	{
		/// <summary>
		/// Both factories return the same kind of plain detent with nothing to tell medium from
		/// large, unlike UIKit, whose detents carry distinct identifiers.
		/// </summary>
		public static UISheetPresentationControllerDetent CreateMediumDetent () => new UISheetPresentationControllerDetent ();
		public static UISheetPresentationControllerDetent CreateLargeDetent () => new UISheetPresentationControllerDetent ();
	}

	public class UISplitViewController : UIViewController { }
}
