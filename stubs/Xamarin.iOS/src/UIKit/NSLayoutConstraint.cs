// Stand-in for UIKit's Auto Layout objects: NSLayoutConstraint, the layout anchors and
// UILayoutGuide. Constraints keep their items, attributes, constant and active state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
	[Register ("NSLayoutConstraint", true)]
	public class NSLayoutConstraint : NSObject
	{
		WeakReference<UIView> holder;
		NFloat constant;

		public NSLayoutConstraint () { }

		protected internal NSLayoutConstraint (NativeHandle handle) : base (handle) { }

		internal NSLayoutConstraint (NSObject firstItem, NSLayoutAttribute firstAttribute, NSLayoutRelation relation, NSObject secondItem, NSLayoutAttribute secondAttribute, NFloat multiplier, NFloat constant)
		{
			FirstItem = firstItem;
			FirstAttribute = firstAttribute;
			Relation = relation;
			SecondItem = secondItem;
			SecondAttribute = secondAttribute;
			Multiplier = multiplier;
			this.constant = constant;
		}

		public static NSLayoutConstraint Create (NSObject view1, NSLayoutAttribute attribute1, NSLayoutRelation relation, NSObject view2, NSLayoutAttribute attribute2, NFloat multiplier, NFloat constant)
			=> new NSLayoutConstraint (view1, attribute1, relation, view2, attribute2, multiplier, constant);

		public static NSLayoutConstraint Create (NSObject view1, NSLayoutAttribute attribute1, NSLayoutRelation relation, NFloat constant)
			=> new NSLayoutConstraint (view1, attribute1, relation, null, NSLayoutAttribute.NoAttribute, 1, constant);

		public static NSLayoutConstraint Create (NSObject view1, NSLayoutAttribute attribute1, NSLayoutRelation relation)
			=> Create (view1, attribute1, relation, 0);

		/// <summary>
		/// Unlike UIKit, which parses the format into real constraints and throws on a malformed
		/// string, this stub ignores the options and metrics and makes one NoAttribute constraint
		/// for each view whose name appears in brackets, so "H:|[a]-[b(20)]|" gives two.
		/// </summary>
		public static NSLayoutConstraint [] FromVisualFormat (string format, NSLayoutFormatOptions formatOptions, NSDictionary metrics, NSDictionary views)
		{
			// The format is kept as the identifier of one constraint per view it names; the
			// text device needs no solved layout.
			var result = new List<NSLayoutConstraint> ();
			if (views is not null)
				foreach (var pair in views)
					if (format.Contains ("[" + pair.Key + "]") || format.Contains ("[" + pair.Key + "("))
						result.Add (new NSLayoutConstraint (pair.Value, NSLayoutAttribute.NoAttribute, NSLayoutRelation.Equal, null, NSLayoutAttribute.NoAttribute, 1, 0) { Identifier = format });
			return result.ToArray ();
		}

		public static NSLayoutConstraint [] FromVisualFormat (string format, NSLayoutFormatOptions formatOptions, params object [] viewsAndMetrics)
		{
			var views = new NSMutableDictionary ();
			for (int i = 0; i + 1 < viewsAndMetrics.Length; i += 2)
				if (viewsAndMetrics [i + 1] is NSObject o)
					views [new NSString (viewsAndMetrics [i].ToString ())] = o;
			return FromVisualFormat (format, formatOptions, null, views);
		}

		public NSObject FirstItem { get; }
		public NSLayoutAttribute FirstAttribute { get; }
		public NSLayoutRelation Relation { get; }
		public NSObject SecondItem { get; }
		public NSLayoutAttribute SecondAttribute { get; }
		public NFloat Multiplier { get; } = 1;
		/// <summary>
		/// FirstAnchor is always null in this stub; UIKit returns the anchor of the constraint's
		/// first item.
		/// </summary>
		public NSLayoutAnchor<NSObject> FirstAnchor => null;
		public string Identifier { get; set; }
		public bool ShouldBeArchived { get; set; }
		public float Priority { get; set; } = 1000;

		public NFloat Constant {
			get => constant;
			set {
				constant = value;
				Holder?.SetNeedsLayout ();
			}
		}

		UIView Holder => holder is not null && holder.TryGetTarget (out var v) ? v : null;

		internal bool Involves (UIView view) => FirstItem == view || SecondItem == view;

		public bool Active {
			get => Holder is not null;
			set {
				if (value == Active)
					return;
				if (value)
					CommonAncestor ()?.AddConstraint (this);
				else
					Holder?.RemoveConstraint (this);
			}
		}

		internal void SetActive (UIView view) => holder = new WeakReference<UIView> (view);

		internal void SetInactive () => holder = null;

		// The nearest view holding both items, where the constraint is installed when activated.
		UIView CommonAncestor ()
		{
			var first = ItemView (FirstItem);
			var second = ItemView (SecondItem);
			if (first is null)
				return second;
			if (second is null)
				return first;
			var ancestors = new HashSet<UIView> ();
			for (var v = first; v is not null; v = v.Superview)
				ancestors.Add (v);
			for (var v = second; v is not null; v = v.Superview)
				if (ancestors.Contains (v))
					return v;
			// Here, items with no common ancestor are installed on the first item's view; UIKit
			// throws when such a constraint is activated.
			return first;
		}

		static UIView ItemView (NSObject item) => item is UILayoutGuide g ? g.OwningView : item as UIView;

		public static void ActivateConstraints (NSLayoutConstraint [] constraints)
		{
			if (constraints is null)
				return;
			foreach (var c in constraints)
				if (c is not null)
					c.Active = true;
		}

		public static void DeactivateConstraints (NSLayoutConstraint [] constraints)
		{
			if (constraints is null)
				return;
			foreach (var c in constraints)
				if (c is not null)
					c.Active = false;
		}

		public override string Description => $"{Describe (FirstItem)}.{FirstAttribute} {Relation} {Describe (SecondItem)}.{SecondAttribute} * {Multiplier} + {Constant}";

		static string Describe (NSObject o) => o?.GetType ().Name ?? "nil";
	}

	public class NSLayoutAnchor<AnchorType> : NSObject where AnchorType : NSObject
	{
		internal NSLayoutAnchor (NSObject item, NSLayoutAttribute attribute)
		{
			Item = item;
			Attribute = attribute;
		}

		internal NSObject Item { get; }

		internal NSLayoutAttribute Attribute { get; }

		public NSLayoutConstraint ConstraintEqualTo (NSLayoutAnchor<AnchorType> anchor) => Make (NSLayoutRelation.Equal, anchor, 1, 0);
		public NSLayoutConstraint ConstraintEqualTo (NSLayoutAnchor<AnchorType> anchor, NFloat constant) => Make (NSLayoutRelation.Equal, anchor, 1, constant);
		public NSLayoutConstraint ConstraintGreaterThanOrEqualTo (NSLayoutAnchor<AnchorType> anchor) => Make (NSLayoutRelation.GreaterThanOrEqual, anchor, 1, 0);
		public NSLayoutConstraint ConstraintGreaterThanOrEqualTo (NSLayoutAnchor<AnchorType> anchor, NFloat constant) => Make (NSLayoutRelation.GreaterThanOrEqual, anchor, 1, constant);
		public NSLayoutConstraint ConstraintLessThanOrEqualTo (NSLayoutAnchor<AnchorType> anchor) => Make (NSLayoutRelation.LessThanOrEqual, anchor, 1, 0);
		public NSLayoutConstraint ConstraintLessThanOrEqualTo (NSLayoutAnchor<AnchorType> anchor, NFloat constant) => Make (NSLayoutRelation.LessThanOrEqual, anchor, 1, constant);

		internal NSLayoutConstraint Make (NSLayoutRelation relation, NSLayoutAnchor<AnchorType> anchor, NFloat multiplier, NFloat constant)
			=> new NSLayoutConstraint (Item, Attribute, relation, anchor?.Item, anchor?.Attribute ?? NSLayoutAttribute.NoAttribute, multiplier, constant);
	}

	public class NSLayoutXAxisAnchor : NSLayoutAnchor<NSLayoutXAxisAnchor>
	{
		internal NSLayoutXAxisAnchor (NSObject item, NSLayoutAttribute attribute) : base (item, attribute) { }

		/// <summary>
		/// In this stub the constant is a fixed 8 points times the multiplier; UIKit takes the
		/// system spacing from the anchors' context.
		/// </summary>
		public NSLayoutConstraint ConstraintEqualToSystemSpacingAfterAnchor (NSLayoutXAxisAnchor anchor, NFloat multiplier) => Make (NSLayoutRelation.Equal, anchor, 1, 8 * multiplier);
		/// <summary>
		/// This stub ignores otherAnchor and returns the item's width dimension, while UIKit
		/// returns a dimension for the distance between the two anchors.
		/// </summary>
		public NSLayoutDimension CreateAnchorWithOffset (NSLayoutXAxisAnchor otherAnchor) => new NSLayoutDimension (Item, NSLayoutAttribute.Width);
	}

	public class NSLayoutYAxisAnchor : NSLayoutAnchor<NSLayoutYAxisAnchor>
	{
		internal NSLayoutYAxisAnchor (NSObject item, NSLayoutAttribute attribute) : base (item, attribute) { }

		public NSLayoutConstraint ConstraintEqualToSystemSpacingBelowAnchor (NSLayoutYAxisAnchor anchor, NFloat multiplier) => Make (NSLayoutRelation.Equal, anchor, 1, 8 * multiplier);
	}

	public class NSLayoutDimension : NSLayoutAnchor<NSLayoutDimension>
	{
		internal NSLayoutDimension (NSObject item, NSLayoutAttribute attribute) : base (item, attribute) { }

		public NSLayoutConstraint ConstraintEqualTo (NFloat constant) => Make (NSLayoutRelation.Equal, null, 1, constant);
		public NSLayoutConstraint ConstraintGreaterThanOrEqualTo (NFloat constant) => Make (NSLayoutRelation.GreaterThanOrEqual, null, 1, constant);
		public NSLayoutConstraint ConstraintLessThanOrEqualTo (NFloat constant) => Make (NSLayoutRelation.LessThanOrEqual, null, 1, constant);
		public NSLayoutConstraint ConstraintEqualTo (NSLayoutDimension anchor, NFloat multiplier, NFloat constant) => Make (NSLayoutRelation.Equal, anchor, multiplier, constant);
		public NSLayoutConstraint ConstraintEqualTo (NSLayoutDimension anchor, NFloat multiplier) => Make (NSLayoutRelation.Equal, anchor, multiplier, 0);
		public NSLayoutConstraint ConstraintGreaterThanOrEqualTo (NSLayoutDimension anchor, NFloat multiplier, NFloat constant) => Make (NSLayoutRelation.GreaterThanOrEqual, anchor, multiplier, constant);
		public NSLayoutConstraint ConstraintLessThanOrEqualTo (NSLayoutDimension anchor, NFloat multiplier, NFloat constant) => Make (NSLayoutRelation.LessThanOrEqual, anchor, multiplier, constant);
	}

	[Register ("UILayoutGuide", true)]
	public class UILayoutGuide : NSObject
	{
		NSLayoutXAxisAnchor leading, trailing, left, right, centerX;
		NSLayoutYAxisAnchor top, bottom, centerY;
		NSLayoutDimension width, height;
		WeakReference<UIView> owner;

		public UILayoutGuide () { }

		public UIView OwningView {
			get => owner is not null && owner.TryGetTarget (out var v) ? v : null;
			set => owner = value is null ? null : new WeakReference<UIView> (value);
		}

		public string Identifier { get; set; }

		/// <summary>
		/// Here LayoutFrame is the owning view's bounds, or an empty rect with no owner, rather
		/// than the frame UIKit solves from the guide's constraints.
		/// </summary>
		public CoreGraphics.CGRect LayoutFrame => OwningView?.Bounds ?? CoreGraphics.CGRect.Empty;

		public NSLayoutXAxisAnchor LeadingAnchor => leading ??= new NSLayoutXAxisAnchor (this, NSLayoutAttribute.Leading);
		public NSLayoutXAxisAnchor TrailingAnchor => trailing ??= new NSLayoutXAxisAnchor (this, NSLayoutAttribute.Trailing);
		public NSLayoutXAxisAnchor LeftAnchor => left ??= new NSLayoutXAxisAnchor (this, NSLayoutAttribute.Left);
		public NSLayoutXAxisAnchor RightAnchor => right ??= new NSLayoutXAxisAnchor (this, NSLayoutAttribute.Right);
		public NSLayoutXAxisAnchor CenterXAnchor => centerX ??= new NSLayoutXAxisAnchor (this, NSLayoutAttribute.CenterX);
		public NSLayoutYAxisAnchor TopAnchor => top ??= new NSLayoutYAxisAnchor (this, NSLayoutAttribute.Top);
		public NSLayoutYAxisAnchor BottomAnchor => bottom ??= new NSLayoutYAxisAnchor (this, NSLayoutAttribute.Bottom);
		public NSLayoutYAxisAnchor CenterYAnchor => centerY ??= new NSLayoutYAxisAnchor (this, NSLayoutAttribute.CenterY);
		public NSLayoutDimension WidthAnchor => width ??= new NSLayoutDimension (this, NSLayoutAttribute.Width);
		public NSLayoutDimension HeightAnchor => height ??= new NSLayoutDimension (this, NSLayoutAttribute.Height);
	}
}
