// Stand-in for UIKit.UINib and nib loading. The device has no .xib files: loading a nib makes
// the object of the class the nib is named after and fills the [Outlet]/[Connect] properties
// of the owner with new views of their declared types (image views with a blank placeholder
// image), added to the root view in order (a view named after a container outlet inside that
// container), then wakes them with AwakeFromNib, as a nib load does.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
	[Register ("UINib", true)]
	public class UINib : NSObject
	{
		UINib (string name, NSBundle bundle)
		{
			Name = name;
			Bundle = bundle;
		}

		public string Name { get; }

		internal NSBundle Bundle { get; }

		public static UINib FromName (string name, NSBundle bundleOrNil) => new UINib (name, bundleOrNil ?? NSBundle.MainBundle);

		public static UINib FromData (NSData data, NSBundle bundleOrNil) => new UINib (data?.ToString (), bundleOrNil);

		public virtual NSObject [] Instantiate (NSObject ownerOrNil, NSDictionary optionsOrNil) => NibLoader.Load (Name, ownerOrNil);

		internal T InstantiateView<T> (string reuseIdentifier) where T : UIView
		{
			var objects = NibLoader.Load (Name, null);
			var view = objects.OfType<T> ().FirstOrDefault ();
			if (view is null)
				throw new InvalidOperationException ("The nib '" + Name + "' has no top-level " + typeof (T).Name + " (no class is registered under that name)");
			NibLoader.SetReuseIdentifier (view, reuseIdentifier);
			return view;
		}
	}

	public static class NibLoader
	{
		static readonly ConcurrentDictionary<string, Type> classes = new ConcurrentDictionary<string, Type> ();

		// The managed class registered (or named) as the given Objective-C class.
		public static Type FindClass (string name)
		{
			if (string.IsNullOrEmpty (name))
				return null;
			return classes.GetOrAdd (name, n => {
				Type byName = null;
				foreach (var asm in AppDomain.CurrentDomain.GetAssemblies ()) {
					if (asm.IsDynamic)
						continue;
					Type [] types;
					try {
						types = asm.GetTypes ();
					} catch (ReflectionTypeLoadException e) {
						types = e.Types.Where (t => t is not null).ToArray ();
					}
					foreach (var t in types) {
						if (!typeof (NSObject).IsAssignableFrom (t) || t.IsAbstract || t.ContainsGenericParameters)
							continue;
						var reg = t.GetCustomAttribute<RegisterAttribute> (false);
						if (reg?.Name == n)
							return t;
						if (byName is null && (t.Name == n || t.FullName == n))
							byName = t;
					}
				}
				return byName;
			});
		}

		// Makes an object as the Objective-C runtime does for a registered class: through the
		// handle constructor where the class has one, else the default constructor.
		public static object CreateObject (Type type)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			foreach (var ptype in new [] { typeof (NativeHandle), typeof (IntPtr) }) {
				var ctor = type.GetConstructor (all, null, new [] { ptype }, null);
				if (ctor is not null)
					return Invoke (ctor, ptype == typeof (NativeHandle) ? (object) NativeHandle.Zero : IntPtr.Zero);
			}
			var empty = type.GetConstructor (all, null, Type.EmptyTypes, null);
			if (empty is not null)
				return Invoke (empty);
			// A view made in a nib is decoded from it (initWithCoder:); a frame will do too.
			var coder = type.GetConstructor (all, null, new [] { typeof (NSCoder) }, null);
			if (coder is not null)
				return Invoke (coder, new NSCoder ());
			var frame = type.GetConstructor (all, null, new [] { typeof (CoreGraphics.CGRect) }, null);
			if (frame is not null)
				return Invoke (frame, CoreGraphics.CGRect.Empty);
			throw new MissingMethodException ("No handle or default constructor on " + type.FullName);
		}

		static object Invoke (ConstructorInfo ctor, params object [] args)
		{
			try {
				return ctor.Invoke (args);
			} catch (TargetInvocationException e) when (e.InnerException is not null) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			}
		}

		internal static UIView CreateView (Type type, string reuseIdentifier)
		{
			var view = (UIView) CreateObject (type);
			SetReuseIdentifier (view, reuseIdentifier);
			return view;
		}

		internal static void SetReuseIdentifier (UIView view, string reuseIdentifier)
		{
			var id = reuseIdentifier is null ? null : new NSString (reuseIdentifier);
			switch (view) {
			case UITableViewCell c: c.ReuseIdentifier = id; break;
			case UITableViewHeaderFooterView h: h.ReuseIdentifier = id; break;
			case UICollectionReusableView r: r.ReuseIdentifier = id; break;
			}
		}

		// A nib load: the top-level object is the class the nib is named after (or a plain
		// view); the owner's outlets, or else the top-level object's own, are filled.
		public static NSObject [] Load (string nibName, NSObject owner)
		{
			var type = FindClass (nibName);
			NSObject top = null;
			if (type is not null && typeof (UIView).IsAssignableFrom (type) && (owner is null || !type.IsInstanceOfType (owner)))
				top = (NSObject) CreateObject (type);
			else if (owner is UIView ownerView)
				top = new UIView (ownerView.Frame);
			else if (owner is UIViewController && type is not null && typeof (UIViewController).IsAssignableFrom (type))
				top = null;
			else if (owner is null && type is not null)
				top = (NSObject) CreateObject (type);
			else
				top = new UIView (UIScreen.MainScreen.Bounds);

			if (owner is UIViewController vc) {
				var root = top as UIView ?? new UIView (UIScreen.MainScreen.Bounds);
				if (!vc.IsViewLoaded)
					vc.View = root;
				FillOutlets (vc, vc.View);
				top = vc.View;
			} else if (owner is not null) {
				FillOutlets (owner, owner as UIView ?? top as UIView);
			} else if (top is UIView tv2) {
				FillOutlets (tv2, tv2);
			}
			if (top is not null && top != owner)
				top.AwakeFromNib ();
			return top is null ? Array.Empty<NSObject> () : new [] { top };
		}

		static readonly ConcurrentDictionary<Type, PropertyInfo []> outletCache = new ConcurrentDictionary<Type, PropertyInfo []> ();

		static PropertyInfo [] Outlets (Type type) => outletCache.GetOrAdd (type, t => {
			var list = new List<PropertyInfo> ();
			var seen = new HashSet<string> ();
			for (var c = t; c is not null && c != typeof (NSObject); c = c.BaseType) {
				if (c.Assembly == typeof (NSObject).Assembly)
					break;
				foreach (var p in c.GetProperties (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!seen.Add (p.Name))
						continue;
					if (p.GetCustomAttribute<OutletAttribute> () is null && p.GetCustomAttribute<ConnectAttribute> () is null)
						continue;
					list.Add (p);
				}
			}
			return list.ToArray ();
		});

		// Fills each empty outlet with a new view (or constraint) of its declared type; views
		// are added to the container in declaration order.
		public static void FillOutlets (NSObject owner, UIView container)
		{
			if (owner is null)
				return;
			var made = new List<NSObject> ();
			var placed = new Dictionary<string, UIView> ();
			foreach (var p in Outlets (owner.GetType ())) {
				if (!p.CanRead || !p.CanWrite || p.GetIndexParameters ().Length > 0)
					continue;
				if (p.GetValue (owner) is not null)
					continue;
				var value = MakeOutlet (p.PropertyType, owner, container);
				if (value is null)
					continue;
				p.SetValue (owner, value);
				made.Add (value);
				if (value is UIView v && container is not null && v != container && v.Superview is null) {
					(container is UITableViewCell cell ? cell.ContentView : container is UICollectionViewCell ccell ? ccell.ContentView : container).AddSubview (v);
					if (string.IsNullOrEmpty (v.AccessibilityIdentifier))
						v.AccessibilityIdentifier = p.Name;
					placed [p.Name] = v;
				}
			}
			// A nib's container holds the views named after it (SecondProductContainer holds
			// SecondProductImage, ...), so hiding the container hides them; the longest name wins.
			// A name that negates the container's (ShipToHomeNotAvailable) is the sibling shown in
			// its stead, so it stays outside.
			foreach (var (name, v) in placed.Where (n => Prefix (n.Key) is null)) {
				var box = placed.Where (c => Prefix (c.Key) is { Length: > 0 } pre && name.Length > pre.Length && name.StartsWith (pre, StringComparison.Ordinal) && char.IsUpper (name [pre.Length])
						&& !(name.Length > pre.Length + 3 && name.Substring (pre.Length, 3) == "Not" && char.IsUpper (name [pre.Length + 3])))
					.OrderByDescending (c => c.Key.Length).Select (c => c.Value).FirstOrDefault ();
				if (box is UIStackView stack)
					stack.AddArrangedSubview (v);
				else
					box?.AddSubview (v);
			}
			foreach (var o in made)
				o.AwakeFromNib ();
		}

		// What a container outlet's name starts with (null for a name that is not a container's).
		static string Prefix (string name)
		{
			var at = name.LastIndexOf ("Container", StringComparison.Ordinal);
			return at >= 0 && (name.EndsWith ("Container", StringComparison.Ordinal) || name.EndsWith ("ContainerView", StringComparison.Ordinal)) ? name.Substring (0, at) : null;
		}

		static NSObject MakeOutlet (Type type, NSObject owner, UIView container)
		{
			if (type.IsAbstract || type.IsInterface || !typeof (NSObject).IsAssignableFrom (type))
				return null;
			if (type == typeof (NSLayoutConstraint)) {
				var c = new NSLayoutConstraint (container, NSLayoutAttribute.NoAttribute, NSLayoutRelation.Equal, null, NSLayoutAttribute.NoAttribute, 1, 0);
				container?.AddConstraint (c);
				return c;
			}
			if (type == typeof (UICollectionView))
				return new UICollectionView (CoreGraphics.CGRect.Empty, new UICollectionViewFlowLayout ());
			if (typeof (UIViewController).IsAssignableFrom (type) && type == owner.GetType ())
				return null;
			try {
				var made = (NSObject) CreateObject (type);
				// The image a nib gives its image view: a blank placeholder, as the nib's own is not here.
				if (made is UIImageView iv && iv.Image is null)
					iv.Image = new UIImage (null, new CoreGraphics.CGSize (24, 24));
				return made;
			} catch (MissingMethodException) {
				return null;
			}
		}
	}
}

namespace Foundation
{
	using UIKit;

	[Register ("NSBundle", true)]
	public class NSBundle : NSObject
	{
		readonly string path;

		NSBundle (string path)
		{
			this.path = path;
		}

		public static NSBundle MainBundle { get; } = new NSBundle (AppContext.BaseDirectory);

		public static NSBundle [] AllBundles => new [] { MainBundle };

		public static NSBundle FromPath (string path) => new NSBundle (path);

		public static NSBundle FromIdentifier (string str) => str == MainBundle.BundleIdentifier ? MainBundle : null;

		public static NSBundle FromClass (ObjCRuntime.Class c) => MainBundle;

		public string BundlePath => path;
		public string ResourcePath => path;
		public string ExecutablePath => System.IO.Path.Combine (path, AppDomain.CurrentDomain.FriendlyName);
		public NSUrl BundleUrl => NSUrl.FromFilename (path);
		public NSUrl ResourceUrl => BundleUrl;
		public string BundleIdentifier => System.Reflection.Assembly.GetEntryAssembly ()?.GetName ().Name ?? "app";

		// The app's Info.plist: what the device would read from it.
		public NSDictionary InfoDictionary {
			get {
				var d = new NSMutableDictionary ();
				var name = System.Reflection.Assembly.GetEntryAssembly ()?.GetName ();
				d ["CFBundleIdentifier"] = new NSString (BundleIdentifier);
				d ["CFBundleName"] = new NSString (name?.Name ?? "app");
				d ["CFBundleDisplayName"] = new NSString (name?.Name ?? "app");
				d ["CFBundleShortVersionString"] = new NSString (name?.Version is Version v ? v.ToString (3) : "1.0.0");
				d ["CFBundleVersion"] = new NSString (name?.Version?.Revision.ToString () ?? "1");
				// The app's own Info.plist beside it, when it has one: a dict of keys, each followed by its value.
				var plist = System.IO.Path.Combine (path, "Info.plist");
				if (System.IO.File.Exists (plist)) {
					var items = System.Xml.Linq.XDocument.Load (plist).Descendants ("dict").FirstOrDefault ()?.Elements ().ToList ();
					for (int i = 0; items is not null && i + 1 < items.Count; i++)
						if (items [i].Name == "key" && items [i + 1].Name == "string")
							d [items [i].Value] = new NSString (items [i + 1].Value);
				}
				return d;
			}
		}

		public NSObject ObjectForInfoDictionary (string key) => InfoDictionary [key];

		public string [] PreferredLocalizations => new [] { "en" };

		public string [] Localizations => new [] { "en" };

		public string DevelopmentLocalization => "en";

		public NSArray LoadNib (string nibName, NSObject owner, NSDictionary options) => NSArray.FromNSObjects (NibLoader.Load (nibName, owner));

		public string PathForResource (string name, string ofType) => FindFile (name, ofType);

		public string PathForResource (string name, string ofType, string subpath) => FindFile (System.IO.Path.Combine (subpath ?? "", name), ofType);

		public NSUrl GetUrlForResource (string name, string fileExtension) => FindFile (name, fileExtension) is string f ? NSUrl.FromFilename (f) : null;

		public NSUrl GetUrlForResource (string name, string fileExtension, string subdirectory) => FindFile (System.IO.Path.Combine (subdirectory ?? "", name), fileExtension) is string f ? NSUrl.FromFilename (f) : null;

		string FindFile (string name, string ext)
		{
			if (name is null)
				return null;
			var file = string.IsNullOrEmpty (ext) ? name : name + "." + ext.TrimStart ('.');
			foreach (var dir in new [] { path, System.IO.Path.Combine (path, "Resources") }) {
				var full = System.IO.Path.Combine (dir, file);
				if (System.IO.File.Exists (full))
					return full;
			}
			return null;
		}

		// Strings tables are not in this bundle: a lookup answers the value, else the key.
		public string LocalizedString (string key, string value, string table) => string.IsNullOrEmpty (value) ? key : value;

		public string LocalizedString (string key, string comment) => key;

		public NSString GetLocalizedString (NSString key, NSString value = null, NSString table = null) => value is null || value.ToString ().Length == 0 ? key : value;

		public string GetLocalizedString (string key, string value = null, string table = null) => string.IsNullOrEmpty (value) ? key : value;
	}
}
