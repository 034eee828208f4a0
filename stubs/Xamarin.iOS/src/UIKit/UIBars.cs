// Stand-in for UIKit's bars and their items: UIBarItem, UIBarButtonItem, UITabBarItem,
// UINavigationItem, UINavigationBar, UITabBar, UIToolbar and the bar appearance objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
	[Register ("UIBarItem", true)]
	public class UIBarItem : NSObject, IUIAppearance
	{
		public UIBarItem () { }
		protected UIBarItem (NSObjectFlag t) : base (t) { }
		protected internal UIBarItem (NativeHandle handle) : base (handle) { }

		public virtual string Title { get; set; }
		public virtual UIImage Image { get; set; }
		public virtual UIImage LandscapeImagePhone { get; set; }
		public virtual bool Enabled { get; set; } = true;
		public virtual nint Tag { get; set; }
		public virtual UIEdgeInsets ImageInsets { get; set; }
		public virtual string AccessibilityLabel { get; set; }
		public virtual string AccessibilityIdentifier { get; set; }

		/// <summary>
		/// This overload and the next store nothing in this stub, and GetTitleTextAttributes below
		/// always returns a new empty object. UIKit instead keeps attributes per control state and
		/// returns the ones set for that state.
		/// </summary>
		public virtual void SetTitleTextAttributes (UITextAttributes attributes, UIControlState state) { }
		public virtual void SetTitleTextAttributes (UIStringAttributes attributes, UIControlState state) { }
		public virtual UITextAttributes GetTitleTextAttributes (UIControlState state) => new UITextAttributes ();
	}

	[Register ("UIBarButtonItem", true)]
	public class UIBarButtonItem : UIBarItem
	{
		public UIBarButtonItem () { }
		public UIBarButtonItem (NSCoder coder) { }
		protected UIBarButtonItem (NSObjectFlag t) : base (t) { }
		protected internal UIBarButtonItem (NativeHandle handle) : base (handle) { }

		public UIBarButtonItem (UIImage image, UIBarButtonItemStyle style, EventHandler handler)
		{
			Image = image;
			Style = style;
			if (handler is not null)
				Clicked += handler;
		}

		public UIBarButtonItem (string title, UIBarButtonItemStyle style, EventHandler handler)
		{
			Title = title;
			Style = style;
			if (handler is not null)
				Clicked += handler;
		}

		public UIBarButtonItem (UIBarButtonSystemItem systemItem, EventHandler handler)
		{
			SystemItem = systemItem;
			if (handler is not null)
				Clicked += handler;
		}

		public UIBarButtonItem (UIBarButtonSystemItem systemItem) { SystemItem = systemItem; }

		public UIBarButtonItem (UIBarButtonSystemItem systemItem, NSObject target, Selector action)
		{
			SystemItem = systemItem;
			Target = target;
			Action = action;
		}

		public UIBarButtonItem (UIImage image, UIBarButtonItemStyle style, NSObject target, Selector action)
		{
			Image = image;
			Style = style;
			Target = target;
			Action = action;
		}

		public UIBarButtonItem (UIImage image, UIImage landscapeImagePhone, UIBarButtonItemStyle style, NSObject target, Selector action) : this (image, style, target, action)
		{
			LandscapeImagePhone = landscapeImagePhone;
		}

		public UIBarButtonItem (string title, UIBarButtonItemStyle style, NSObject target, Selector action)
		{
			Title = title;
			Style = style;
			Target = target;
			Action = action;
		}

		public UIBarButtonItem (UIView customView) { CustomView = customView; }

		public UIBarButtonItem (string title, UIImage image, UIAction primaryAction, UIMenu menu)
		{
			Title = title;
			Image = image;
			PrimaryAction = primaryAction;
			Menu = menu;
		}

		public static UIBarButtonItem GetFixedSpaceItem (NFloat width) => new UIBarButtonItem (UIBarButtonSystemItem.FixedSpace) { Width = width };

		public static UIBarButtonItem FlexibleSpaceItem => new UIBarButtonItem (UIBarButtonSystemItem.FlexibleSpace);

		internal UIBarButtonSystemItem? SystemItem { get; }
		public virtual UIBarButtonItemStyle Style { get; set; }
		public virtual UIView CustomView { get; set; }
		public virtual NFloat Width { get; set; }
		public virtual UIColor TintColor { get; set; }
		public virtual NSObject Target { get; set; }
		public virtual Selector Action { get; set; }
		public virtual NSSet PossibleTitles { get; set; }
		public virtual UIMenu Menu { get; set; }
		public virtual UIAction PrimaryAction { get; set; }
		public virtual bool Hidden { get; set; }

		public event EventHandler Clicked;

		// A tap on the item from the device.
		internal void Tap ()
		{
			if (!Enabled)
				return;
			if (CustomView is UIControl control) {
				control.Tap ();
				return;
			}
			Clicked?.Invoke (this, EventArgs.Empty);
			PrimaryAction?.Handler?.Invoke (PrimaryAction);
			if (Target is not null && Action is not null)
				Target.PerformSelector (Action, this);
		}

		internal bool IsSpace => SystemItem == UIBarButtonSystemItem.FlexibleSpace || SystemItem == UIBarButtonSystemItem.FixedSpace;

		internal string Caption => (Title ?? (CustomView is not null ? DeviceScreen.Describe (CustomView) : null) ?? (Image is not null ? "[" + Image.Name + "]" : null) ?? SystemItem?.ToString () ?? "item") + Badge;

		// The view UIKit draws the item in, which apps reach by key "view" to draw over it.
		UIView itemView;

		public override NSObject ValueForKey (NSString key) => key?.ToString () == "view" ? itemView ??= new UIView (new CGRect (0, 0, 30, 30)) : base.ValueForKey (key);

		// The texts that text layers draw over the item's view, as a badge.
		string Badge => string.Concat ((itemView?.Layer.Sublayers ?? Array.Empty<CoreAnimation.CALayer> ()).SelectMany (l => l.Sublayers ?? Array.Empty<CoreAnimation.CALayer> ()).OfType<CoreAnimation.CATextLayer> ().Select (t => " (" + t.String + ")"));

		public virtual void SetBackButtonTitlePositionAdjustment (UIOffset adjustment, UIBarMetrics barMetrics) { }
		public virtual void SetBackgroundImage (UIImage backgroundImage, UIControlState state, UIBarMetrics barMetrics) { }
		public virtual void SetBackButtonBackgroundImage (UIImage backgroundImage, UIControlState state, UIBarMetrics barMetrics) { }

		/// <summary>
		/// Values set on this proxy are only stored in this stub and never reach any item, unlike
		/// UIKit, where appearance settings are applied to matching items.
		/// </summary>
		public static UIBarButtonItemAppearance Appearance { get; } = new UIBarButtonItemAppearance ();

		/// <summary>
		/// The container types are ignored in this stub and the one shared proxy is returned,
		/// unlike UIKit, which gives a proxy that styles only items inside those containers.
		/// </summary>
		public static UIBarButtonItemAppearance AppearanceWhenContainedIn (params Type [] containers) => Appearance;

		public class UIBarButtonItemAppearance : NSObject
		{
			public virtual UIColor TintColor { get; set; }
			public virtual void SetTitleTextAttributes (UITextAttributes attributes, UIControlState state) { }
			public virtual void SetTitleTextAttributes (UIStringAttributes attributes, UIControlState state) { }
			public virtual void SetBackButtonTitlePositionAdjustment (UIOffset adjustment, UIBarMetrics barMetrics) { }
			public virtual void SetBackButtonBackgroundImage (UIImage backgroundImage, UIControlState state, UIBarMetrics barMetrics) { }
			public virtual void SetBackgroundImage (UIImage backgroundImage, UIControlState state, UIBarMetrics barMetrics) { }
		}
	}

	public class UIMenu : NSObject
	{
		public static UIMenu Create (string title, UIMenuElement [] children) => new UIMenu { Title = title, Children = children };
		public static UIMenu Create (UIMenuElement [] children) => Create ("", children);
		public string Title { get; private set; }
		public UIMenuElement [] Children { get; private set; }
	}

	public class UIMenuElement : NSObject { }

	public enum UITabBarSystemItem : long { More, Favorites, Featured, TopRated, Recents, Contacts, History, Bookmarks, Search, Downloads, MostRecent, MostViewed }

	[Register ("UITabBarItem", true)]
	public class UITabBarItem : UIBarItem
	{
		public UITabBarItem () { }
		public UITabBarItem (NSCoder coder) { }
		protected internal UITabBarItem (NativeHandle handle) : base (handle) { }

		public UITabBarItem (string title, UIImage image, nint tag)
		{
			Title = title;
			Image = image;
			Tag = tag;
		}

		public UITabBarItem (string title, UIImage image, UIImage selectedImage)
		{
			Title = title;
			Image = image;
			SelectedImage = selectedImage;
		}

		/// <summary>
		/// Sets Title to the enum name and no image in this stub, unlike UIKit, which gives a
		/// system item the system's own title and icon.
		/// </summary>
		public UITabBarItem (UITabBarSystemItem systemItem, nint tag)
		{
			Title = systemItem.ToString ();
			Tag = tag;
		}

		public virtual UIImage SelectedImage { get; set; }
		public virtual string BadgeValue { get; set; }
		public virtual UIColor BadgeColor { get; set; }
		public virtual UIOffset TitlePositionAdjustment { get; set; }
		public virtual UITabBarAppearance StandardAppearance { get; set; }
		public virtual void SetBadgeTextAttributes (UIStringAttributes textAttributes, UIControlState state) { }
	}

	public enum UINavigationItemLargeTitleDisplayMode : long { Automatic, Always, Never }

	[Register ("UINavigationItem", true)]
	public class UINavigationItem : NSObject
	{
		UIBarButtonItem [] left = Array.Empty<UIBarButtonItem> ();
		UIBarButtonItem [] right = Array.Empty<UIBarButtonItem> ();
		string title;

		public UINavigationItem () { }
		public UINavigationItem (string title) { this.title = title; }
		public UINavigationItem (NSCoder coder) { }
		protected internal UINavigationItem (NativeHandle handle) : base (handle) { }

		public virtual string Title { get => title; set { title = value; DeviceScreen.Invalidate (); } }
		public virtual UIView TitleView { get; set; }
		public virtual string Prompt { get; set; }
		public virtual UIBarButtonItem BackBarButtonItem { get; set; }
		public virtual string BackButtonTitle { get; set; }
		public virtual UINavigationItemBackButtonDisplayMode BackButtonDisplayMode { get; set; }
		public virtual bool HidesBackButton { get; set; }
		public virtual bool LeftItemsSupplementBackButton { get; set; }
		public virtual UINavigationItemLargeTitleDisplayMode LargeTitleDisplayMode { get; set; }
		public virtual UISearchController SearchController { get; set; }
		public virtual bool HidesSearchBarWhenScrolling { get; set; } = true;
		public virtual UINavigationBarAppearance StandardAppearance { get; set; }
		public virtual UINavigationBarAppearance ScrollEdgeAppearance { get; set; }
		public virtual UINavigationBarAppearance CompactAppearance { get; set; }

		public virtual UIBarButtonItem LeftBarButtonItem { get => left.FirstOrDefault (); set { left = value is null ? Array.Empty<UIBarButtonItem> () : new [] { value }; DeviceScreen.Invalidate (); } }
		public virtual UIBarButtonItem RightBarButtonItem { get => right.FirstOrDefault (); set { right = value is null ? Array.Empty<UIBarButtonItem> () : new [] { value }; DeviceScreen.Invalidate (); } }
		public virtual UIBarButtonItem [] LeftBarButtonItems { get => left; set { left = value ?? Array.Empty<UIBarButtonItem> (); DeviceScreen.Invalidate (); } }
		public virtual UIBarButtonItem [] RightBarButtonItems { get => right; set { right = value ?? Array.Empty<UIBarButtonItem> (); DeviceScreen.Invalidate (); } }

		public virtual void SetHidesBackButton (bool hides, bool animated) { HidesBackButton = hides; DeviceScreen.Invalidate (); }
		public virtual void SetLeftBarButtonItem (UIBarButtonItem item, bool animated) => LeftBarButtonItem = item;
		public virtual void SetRightBarButtonItem (UIBarButtonItem item, bool animated) => RightBarButtonItem = item;
		public virtual void SetLeftBarButtonItems (UIBarButtonItem [] items, bool animated) => LeftBarButtonItems = items;
		public virtual void SetRightBarButtonItems (UIBarButtonItem [] items, bool animated) => RightBarButtonItems = items;
	}

	public enum UINavigationItemBackButtonDisplayMode : long { Default, Generic, Minimal }

	[Register ("UINavigationBar", true)]
	public class UINavigationBar : UIView, IUIBarPositioning
	{
		public UINavigationBar () { }
		public UINavigationBar (CGRect frame) : base (frame) { }
		public UINavigationBar (NSCoder coder) : base (coder) { }
		protected internal UINavigationBar (NativeHandle handle) : base (handle) { }

		internal WeakReference<UINavigationController> Owner { get; set; }

		UINavigationController Controller => Owner is not null && Owner.TryGetTarget (out var n) ? n : null;

		public virtual UIColor BarTintColor { get; set; }
		public virtual bool Translucent { get; set; } = true;
		public virtual UIBarStyle BarStyle { get; set; }
		public virtual UIImage ShadowImage { get; set; }
		public virtual UIImage BackIndicatorImage { get; set; }
		public virtual UIImage BackIndicatorTransitionMaskImage { get; set; }
		public virtual bool PrefersLargeTitles { get; set; }
		public virtual UIStringAttributes TitleTextAttributes { get; set; }
		public virtual UIStringAttributes LargeTitleTextAttributes { get; set; }
		public virtual UIKit.UINavigationBarAppearance StandardAppearance { get; set; } = new UIKit.UINavigationBarAppearance ();
		public virtual UIKit.UINavigationBarAppearance ScrollEdgeAppearance { get; set; }
		public virtual UIKit.UINavigationBarAppearance CompactAppearance { get; set; }
		/// <summary>
		/// Without a navigation controller the bar has no top, back or other items in this stub,
		/// unlike UIKit, where a standalone bar holds the items pushed onto it.
		/// </summary>
		public virtual UINavigationItem TopItem => Controller?.TopViewController?.NavigationItem;
		public virtual UINavigationItem BackItem {
			get {
				var vcs = Controller?.ViewControllers;
				return vcs is null || vcs.Length < 2 ? null : vcs [vcs.Length - 2].NavigationItem;
			}
		}
		public virtual UINavigationItem [] Items => Controller?.ViewControllers.Select (v => v.NavigationItem).ToArray () ?? Array.Empty<UINavigationItem> ();

		readonly Dictionary<UIBarMetrics, UIImage> backgrounds = new Dictionary<UIBarMetrics, UIImage> ();

		public virtual void SetTitleTextAttributes (UITextAttributes attributes) { }
		public virtual void SetBackgroundImage (UIImage backgroundImage, UIBarMetrics barMetrics) => backgrounds [barMetrics] = backgroundImage;
		/// <summary>
		/// The bar position is ignored, so this overwrites whatever the other overload stored for
		/// the same metrics. UIKit instead keeps a background image for each position and metrics
		/// pair.
		/// </summary>
		public virtual void SetBackgroundImage (UIImage backgroundImage, UIBarPosition barPosition, UIBarMetrics barMetrics) => backgrounds [barMetrics] = backgroundImage;
		public virtual UIImage GetBackgroundImage (UIBarMetrics forBarMetrics) => backgrounds.TryGetValue (forBarMetrics, out var i) ? i : null;

		/// <summary>
		/// As with bar button items, the next method ignores its container types, and settings on
		/// this shared proxy are never applied to bars in this stub, unlike UIKit.
		/// </summary>
		public static UINavigationBarAppearance Appearance { get; } = new UINavigationBarAppearance ();

		public static UINavigationBarAppearance AppearanceWhenContainedIn (params Type [] containers) => Appearance;

		public class UINavigationBarAppearance : UIViewAppearance
		{
			public virtual UIColor BarTintColor { get; set; }
			public virtual bool Translucent { get; set; }
			public virtual UIBarStyle BarStyle { get; set; }
			public virtual UIImage ShadowImage { get; set; }
			public virtual UIImage BackIndicatorImage { get; set; }
			public virtual UIImage BackIndicatorTransitionMaskImage { get; set; }
			public virtual bool PrefersLargeTitles { get; set; }
			public virtual UIStringAttributes TitleTextAttributes { get; set; }
			public virtual UIStringAttributes LargeTitleTextAttributes { get; set; }
			public virtual UIKit.UINavigationBarAppearance StandardAppearance { get; set; }
			public virtual UIKit.UINavigationBarAppearance ScrollEdgeAppearance { get; set; }
			public virtual UIKit.UINavigationBarAppearance CompactAppearance { get; set; }
			public virtual void SetTitleTextAttributes (UITextAttributes attributes) { }
			public virtual void SetBackgroundImage (UIImage backgroundImage, UIBarMetrics barMetrics) { }
			public virtual void SetBackgroundImage (UIImage backgroundImage, UIBarPosition barPosition, UIBarMetrics barMetrics) { }
		}
	}

	public class UIBarAppearance : NSObject
	{
		public UIBarAppearance () { }
		public virtual UIColor BackgroundColor { get; set; }
		public virtual UIImage BackgroundImage { get; set; }
		public virtual UIBlurEffect BackgroundEffect { get; set; }
		public virtual UIColor ShadowColor { get; set; }
		public virtual UIImage ShadowImage { get; set; }
		/// <summary>
		/// This and ConfigureWithDefaultBackground leave every property as it is in this stub; only
		/// the transparent variant below changes anything. UIKit instead resets the background and
		/// shadow to the system's opaque or default look.
		/// </summary>
		public virtual void ConfigureWithOpaqueBackground () { }
		public virtual void ConfigureWithDefaultBackground () { }
		public virtual void ConfigureWithTransparentBackground () { BackgroundColor = UIColor.Clear; ShadowColor = UIColor.Clear; }
	}

	public class UINavigationBarAppearance : UIBarAppearance
	{
		public UINavigationBarAppearance () { }
		public virtual UIStringAttributes TitleTextAttributes { get; set; }
		public virtual UIStringAttributes LargeTitleTextAttributes { get; set; }
		public virtual UIBarButtonItemAppearance ButtonAppearance { get; set; } = new UIBarButtonItemAppearance ();
		public virtual UIBarButtonItemAppearance BackButtonAppearance { get; set; } = new UIBarButtonItemAppearance ();
		public virtual void SetBackIndicatorImage (UIImage backIndicatorImage, UIImage backIndicatorTransitionMaskImage) { }
	}

	public class UIBarButtonItemAppearance : NSObject
	{
		public virtual UIBarButtonItemStateAppearance Normal { get; } = new UIBarButtonItemStateAppearance ();
		public virtual UIBarButtonItemStateAppearance Highlighted { get; } = new UIBarButtonItemStateAppearance ();
		public virtual UIBarButtonItemStateAppearance Disabled { get; } = new UIBarButtonItemStateAppearance ();
	}

	public class UIBarButtonItemStateAppearance : NSObject
	{
		public virtual UIStringAttributes TitleTextAttributes { get; set; }
		public virtual UIOffset TitlePositionAdjustment { get; set; }
	}

	public class UITabBarAppearance : UIBarAppearance
	{
		public virtual UITabBarItemAppearance StackedLayoutAppearance { get; set; } = new UITabBarItemAppearance ();
		public virtual UITabBarItemAppearance InlineLayoutAppearance { get; set; } = new UITabBarItemAppearance ();
		public virtual UITabBarItemAppearance CompactInlineLayoutAppearance { get; set; } = new UITabBarItemAppearance ();
		public virtual UIColor SelectionIndicatorTintColor { get; set; }
	}

	public class UITabBarItemAppearance : NSObject
	{
		public virtual UITabBarItemStateAppearance Normal { get; } = new UITabBarItemStateAppearance ();
		public virtual UITabBarItemStateAppearance Selected { get; } = new UITabBarItemStateAppearance ();
	}

	public class UITabBarItemStateAppearance : NSObject
	{
		public virtual UIStringAttributes TitleTextAttributes { get; set; }
		public virtual UIColor IconColor { get; set; }
		public virtual UIColor BadgeBackgroundColor { get; set; }
		public virtual UIOffset TitlePositionAdjustment { get; set; }
	}

	public interface IUITabBarDelegate : INativeObject
	{
		[Export ("tabBar:didSelectItem:")]
		void ItemSelected (UITabBar tabbar, UITabBarItem item) { }
	}

	[Register ("UITabBar", true)]
	public class UITabBar : UIView
	{
		UITabBarItem [] items = Array.Empty<UITabBarItem> ();

		public UITabBar () { }
		public UITabBar (CGRect frame) : base (frame) { }
		public UITabBar (NSCoder coder) : base (coder) { }
		protected internal UITabBar (NativeHandle handle) : base (handle) { }

		public virtual UITabBarItem [] Items { get => items; set { items = value ?? Array.Empty<UITabBarItem> (); DeviceScreen.Invalidate (); } }
		public virtual UITabBarItem SelectedItem { get; set; }
		public virtual UIColor BarTintColor { get; set; }
		public virtual UIColor UnselectedItemTintColor { get; set; }
		public virtual UIColor SelectedImageTintColor { get; set; }
		public virtual bool Translucent { get; set; } = true;
		public virtual UIBarStyle BarStyle { get; set; }
		public virtual UIImage BackgroundImage { get; set; }
		public virtual UIImage ShadowImage { get; set; }
		public virtual UIImage SelectionIndicatorImage { get; set; }
		public virtual UITabBarAppearance StandardAppearance { get; set; } = new UITabBarAppearance ();
		public virtual UITabBarAppearance ScrollEdgeAppearance { get; set; }
		public virtual UITabBarItemPositioning ItemPositioning { get; set; }
		public virtual NFloat ItemSpacing { get; set; }
		public virtual NFloat ItemWidth { get; set; }
		public virtual void SetItems (UITabBarItem [] items, bool animated) => Items = items;

		public NSObject WeakDelegate { get; set; }
		public IUITabBarDelegate Delegate { get => WeakDelegate as IUITabBarDelegate; set => WeakDelegate = value as NSObject; }

		/// <summary>
		/// Settings on this proxy are kept but never applied to tab bars in this stub, unlike
		/// UIKit, which styles tab bars with them.
		/// </summary>
		public static UITabBarAppearanceProxy Appearance { get; } = new UITabBarAppearanceProxy ();

		public class UITabBarAppearanceProxy : UIViewAppearance
		{
			public virtual UIColor BarTintColor { get; set; }
			public virtual UIColor UnselectedItemTintColor { get; set; }
			public virtual UIImage BackgroundImage { get; set; }
			public virtual UIImage ShadowImage { get; set; }
			public virtual bool Translucent { get; set; }
		}
	}

	public enum UITabBarItemPositioning : long { Automatic, Fill, Centered }

	[Register ("UIToolbar", true)]
	public class UIToolbar : UIView, IUIBarPositioning
	{
		UIBarButtonItem [] items = Array.Empty<UIBarButtonItem> ();

		public UIToolbar () { }
		public UIToolbar (CGRect frame) : base (frame) { }
		public UIToolbar (NSCoder coder) : base (coder) { }
		protected internal UIToolbar (NativeHandle handle) : base (handle) { }

		public virtual UIBarButtonItem [] Items { get => items; set { items = value ?? Array.Empty<UIBarButtonItem> (); DeviceScreen.Invalidate (); } }
		public virtual UIBarStyle BarStyle { get; set; }
		public virtual UIColor BarTintColor { get; set; }
		public virtual bool Translucent { get; set; } = true;
		public virtual void SetItems (UIBarButtonItem [] items, bool animated) => Items = items;
		public virtual void SetBackgroundImage (UIImage backgroundImage, UIToolbarPosition position, UIBarMetrics barMetrics) { }
		public virtual void SetShadowImage (UIImage shadowImage, UIToolbarPosition topOrBottom) { }
	}

	public enum UIToolbarPosition : long { Any, Bottom, Top }
}
