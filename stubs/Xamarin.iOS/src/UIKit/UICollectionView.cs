// Stand-in for UIKit.UICollectionView, its cells, reusable views, layouts and source. As with
// tables, ReloadData asks the source for sections, items and cells, and a tap selects an item.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
	public interface IUICollectionViewDataSource : INativeObject
	{
		[Export ("collectionView:numberOfItemsInSection:")]
		nint GetItemsCount (UICollectionView collectionView, nint section);
		[Export ("collectionView:cellForItemAtIndexPath:")]
		UICollectionViewCell GetCell (UICollectionView collectionView, NSIndexPath indexPath);
		[Export ("numberOfSectionsInCollectionView:")]
		nint NumberOfSections (UICollectionView collectionView) => 1;
		[Export ("collectionView:viewForSupplementaryElementOfKind:atIndexPath:")]
		UICollectionReusableView GetViewForSupplementaryElement (UICollectionView collectionView, NSString elementKind, NSIndexPath indexPath) => null;
	}

	public interface IUICollectionViewDelegate : IUIScrollViewDelegate
	{
		[Export ("collectionView:didSelectItemAtIndexPath:")]
		void ItemSelected (UICollectionView collectionView, NSIndexPath indexPath) { }
		[Export ("collectionView:didDeselectItemAtIndexPath:")]
		void ItemDeselected (UICollectionView collectionView, NSIndexPath indexPath) { }
		[Export ("collectionView:shouldSelectItemAtIndexPath:")]
		bool ShouldSelectItem (UICollectionView collectionView, NSIndexPath indexPath) => true;
		[Export ("collectionView:shouldHighlightItemAtIndexPath:")]
		bool ShouldHighlightItem (UICollectionView collectionView, NSIndexPath indexPath) => true;
		[Export ("collectionView:willDisplayCell:forItemAtIndexPath:")]
		void WillDisplayCell (UICollectionView collectionView, UICollectionViewCell cell, NSIndexPath indexPath) { }
	}

	public interface IUICollectionViewDelegateFlowLayout : IUICollectionViewDelegate
	{
		[Export ("collectionView:layout:sizeForItemAtIndexPath:")]
		CGSize GetSizeForItem (UICollectionView collectionView, UICollectionViewLayout layout, NSIndexPath indexPath) => (layout as UICollectionViewFlowLayout)?.ItemSize ?? new CGSize (50, 50);
		[Export ("collectionView:layout:insetForSectionAtIndex:")]
		UIEdgeInsets GetInsetForSection (UICollectionView collectionView, UICollectionViewLayout layout, nint section) => UIEdgeInsets.Zero;
		[Export ("collectionView:layout:minimumLineSpacingForSectionAtIndex:")]
		NFloat GetMinimumLineSpacingForSection (UICollectionView collectionView, UICollectionViewLayout layout, nint section) => 10;
		[Export ("collectionView:layout:minimumInteritemSpacingForSectionAtIndex:")]
		NFloat GetMinimumInteritemSpacingForSection (UICollectionView collectionView, UICollectionViewLayout layout, nint section) => 10;
		[Export ("collectionView:layout:referenceSizeForHeaderInSection:")]
		CGSize GetReferenceSizeForHeader (UICollectionView collectionView, UICollectionViewLayout layout, nint section) => CGSize.Empty;
		[Export ("collectionView:layout:referenceSizeForFooterInSection:")]
		CGSize GetReferenceSizeForFooter (UICollectionView collectionView, UICollectionViewLayout layout, nint section) => CGSize.Empty;
	}

	[Register ("UICollectionViewSource", true)]
	public class UICollectionViewSource : NSObject, IUICollectionViewDataSource, IUICollectionViewDelegate
	{
		public UICollectionViewSource () { }
		protected UICollectionViewSource (NSObjectFlag t) : base (t) { }
		protected internal UICollectionViewSource (NativeHandle handle) : base (handle) { }

		public virtual nint GetItemsCount (UICollectionView collectionView, nint section) => throw new NotImplementedException ("GetItemsCount is not overridden by " + GetType ().Name);
		public virtual UICollectionViewCell GetCell (UICollectionView collectionView, NSIndexPath indexPath) => throw new NotImplementedException ("GetCell is not overridden by " + GetType ().Name);
		public virtual nint NumberOfSections (UICollectionView collectionView) => 1;
		public virtual UICollectionReusableView GetViewForSupplementaryElement (UICollectionView collectionView, NSString elementKind, NSIndexPath indexPath) => null;
		public virtual bool CanMoveItem (UICollectionView collectionView, NSIndexPath indexPath) => false;
		public virtual void MoveItem (UICollectionView collectionView, NSIndexPath sourceIndexPath, NSIndexPath destinationIndexPath) { }
		public virtual void ItemSelected (UICollectionView collectionView, NSIndexPath indexPath) { }
		public virtual void ItemDeselected (UICollectionView collectionView, NSIndexPath indexPath) { }
		public virtual bool ShouldSelectItem (UICollectionView collectionView, NSIndexPath indexPath) => true;
		public virtual bool ShouldDeselectItem (UICollectionView collectionView, NSIndexPath indexPath) => true;
		public virtual bool ShouldHighlightItem (UICollectionView collectionView, NSIndexPath indexPath) => true;
		public virtual void ItemHighlighted (UICollectionView collectionView, NSIndexPath indexPath) { }
		public virtual void ItemUnhighlighted (UICollectionView collectionView, NSIndexPath indexPath) { }
		public virtual void WillDisplayCell (UICollectionView collectionView, UICollectionViewCell cell, NSIndexPath indexPath) { }
		public virtual void CellDisplayingEnded (UICollectionView collectionView, UICollectionViewCell cell, NSIndexPath indexPath) { }
		public virtual void WillDisplaySupplementaryView (UICollectionView collectionView, UICollectionReusableView view, string elementKind, NSIndexPath indexPath) { }
		public virtual void Scrolled (UIScrollView scrollView) { }
		public virtual void DraggingStarted (UIScrollView scrollView) { }
		public virtual void DraggingEnded (UIScrollView scrollView, bool willDecelerate) { }
		public virtual void DecelerationEnded (UIScrollView scrollView) { }
		public virtual void DecelerationStarted (UIScrollView scrollView) { }
		public virtual void ScrollAnimationEnded (UIScrollView scrollView) { }
		public virtual void WillEndDragging (UIScrollView scrollView, CGPoint velocity, ref CGPoint targetContentOffset) { }
	}

	[Register ("UICollectionViewDelegateFlowLayout", true)]
	public class UICollectionViewDelegateFlowLayout : NSObject, IUICollectionViewDelegateFlowLayout
	{
		public virtual CGSize GetSizeForItem (UICollectionView collectionView, UICollectionViewLayout layout, NSIndexPath indexPath) => (layout as UICollectionViewFlowLayout)?.ItemSize ?? new CGSize (50, 50);
		public virtual void ItemSelected (UICollectionView collectionView, NSIndexPath indexPath) { }
	}

	[Register ("UICollectionViewLayout", true)]
	public class UICollectionViewLayout : NSObject
	{
		public UICollectionViewLayout () { }
		protected internal UICollectionViewLayout (NativeHandle handle) : base (handle) { }

		WeakReference<UICollectionView> collectionView;

		public UICollectionView CollectionView => collectionView is not null && collectionView.TryGetTarget (out var c) ? c : null;

		internal void AttachTo (UICollectionView view) => collectionView = new WeakReference<UICollectionView> (view);

		/// <summary>
		/// Returns the collection view's frame size in this stub, unlike UIKit, whose base layout
		/// returns a zero size and leaves the real size to subclasses.
		/// </summary>
		public virtual CGSize CollectionViewContentSize => CollectionView?.Frame.Size ?? CGSize.Empty;

		public virtual void InvalidateLayout () => CollectionView?.SetNeedsLayout ();

		public virtual void PrepareLayout () { }

		/// <summary>
		/// The base layout stacks 50-point squares in one column in this stub and ignores sections,
		/// so item 3 gets the frame (0, 150, 50, 50). In UIKit, subclasses must supply these
		/// attributes themselves.
		/// </summary>
		public virtual UICollectionViewLayoutAttributes LayoutAttributesForItem (NSIndexPath indexPath) =>
			new UICollectionViewLayoutAttributes { IndexPath = indexPath, Frame = new CGRect (0, (double) indexPath.Item * 50, 50, 50) };

		/// <summary>
		/// Always returns an empty array in this stub, including for the flow layout, which does
		/// not override it. In UIKit, the flow layout returns the attributes of every item and
		/// supplementary view in the rectangle.
		/// </summary>
		public virtual UICollectionViewLayoutAttributes [] LayoutAttributesForElementsInRect (CGRect rect) => Array.Empty<UICollectionViewLayoutAttributes> ();

		public virtual bool ShouldInvalidateLayoutForBoundsChange (CGRect newBounds) => false;

		public virtual CGPoint TargetContentOffset (CGPoint proposedContentOffset, CGPoint scrollingVelocity) => proposedContentOffset;
	}

	public class UICollectionViewLayoutAttributes : NSObject
	{
		public NSIndexPath IndexPath { get; set; }
		public CGRect Frame { get; set; }
		public CGPoint Center { get => new CGPoint (Frame.GetMidX (), Frame.GetMidY ()); set => Frame = new CGRect (value.X - Frame.Width / 2, value.Y - Frame.Height / 2, Frame.Width, Frame.Height); }
		public CGSize Size { get => Frame.Size; set => Frame = new CGRect (Frame.Location, value); }
		public NFloat Alpha { get; set; } = 1;
		public bool Hidden { get; set; }
		public nint ZIndex { get; set; }
		public CGAffineTransform Transform { get; set; } = CGAffineTransform.MakeIdentity ();
	}

	[Register ("UICollectionViewFlowLayout", true)]
	public class UICollectionViewFlowLayout : UICollectionViewLayout
	{
		public static readonly CGSize AutomaticSize = new CGSize (double.MaxValue, double.MaxValue);

		public UICollectionViewFlowLayout () { }
		protected internal UICollectionViewFlowLayout (NativeHandle handle) : base (handle) { }

		public virtual CGSize ItemSize { get; set; } = new CGSize (50, 50);
		public virtual CGSize EstimatedItemSize { get; set; }
		public virtual NFloat MinimumLineSpacing { get; set; } = 10;
		public virtual NFloat MinimumInteritemSpacing { get; set; } = 10;
		public virtual UICollectionViewScrollDirection ScrollDirection { get; set; }
		public virtual CGSize HeaderReferenceSize { get; set; }
		public virtual CGSize FooterReferenceSize { get; set; }
		public virtual UIEdgeInsets SectionInset { get; set; }
		public virtual bool SectionHeadersPinToVisibleBounds { get; set; }
		public virtual bool SectionFootersPinToVisibleBounds { get; set; }
		public virtual UICollectionViewFlowLayoutSectionInsetReference SectionInsetReference { get; set; }

		public override UICollectionViewLayoutAttributes LayoutAttributesForItem (NSIndexPath indexPath)
		{
			// Places every item on one line along the scroll direction, ignoring the section,
			// MinimumInteritemSpacing, wrapping and headers, unlike UIKit's flow layout, which
			// fills each line before starting the next. For a vertical layout with 50 by 50 items
			// and 10 points of line spacing, item 2 starts at y = 2 * (50 + 10) = 120 and x =
			// SectionInset.Left.
			var along = (double) indexPath.Item * ((double) (ScrollDirection == UICollectionViewScrollDirection.Vertical ? ItemSize.Height : ItemSize.Width) + (double) MinimumLineSpacing);
			var frame = ScrollDirection == UICollectionViewScrollDirection.Vertical
				? new CGRect (SectionInset.Left, along, ItemSize.Width, ItemSize.Height)
				: new CGRect (along, SectionInset.Top, ItemSize.Width, ItemSize.Height);
			return new UICollectionViewLayoutAttributes { IndexPath = indexPath, Frame = frame };
		}
	}

	public enum UICollectionViewFlowLayoutSectionInsetReference : long { ContentInset, SafeArea, LayoutMargins }

	[Register ("UICollectionReusableView", true)]
	public class UICollectionReusableView : UIView
	{
		public UICollectionReusableView () { }
		public UICollectionReusableView (CGRect frame) : base (frame) { }
		public UICollectionReusableView (NSCoder coder) : base (coder) { }
		protected UICollectionReusableView (NSObjectFlag t) : base (t) { }
		protected internal UICollectionReusableView (NativeHandle handle) : base (handle) { }

		public NSString ReuseIdentifier { get; internal set; }
		public virtual void PrepareForReuse () { }
		public virtual void ApplyLayoutAttributes (UICollectionViewLayoutAttributes layoutAttributes) { }
		public virtual UICollectionViewLayoutAttributes PreferredLayoutAttributesFittingAttributes (UICollectionViewLayoutAttributes layoutAttributes) => layoutAttributes;
	}

	[Register ("UICollectionViewCell", true)]
	public class UICollectionViewCell : UICollectionReusableView
	{
		readonly UIView contentView = new UIView ();
		bool selected;

		public UICollectionViewCell () { AddSubview (contentView); }
		public UICollectionViewCell (CGRect frame) : base (frame) { AddSubview (contentView); }
		public UICollectionViewCell (NSCoder coder) : base (coder) { AddSubview (contentView); }
		protected UICollectionViewCell (NSObjectFlag t) : base (t) { AddSubview (contentView); }
		protected internal UICollectionViewCell (NativeHandle handle) : base (handle) { AddSubview (contentView); }

		public virtual UIView ContentView => contentView;
		public virtual UIView BackgroundView { get; set; }
		public virtual UIView SelectedBackgroundView { get; set; }
		public virtual bool Highlighted { get; set; }
		public virtual bool Selected { get => selected; set { selected = value; DeviceScreen.Invalidate (); } }
	}

	[Register ("UICollectionView", true)]
	public class UICollectionView : UIScrollView
	{
		readonly ReuseRegistry<UICollectionReusableView> cells = new ReuseRegistry<UICollectionReusableView> ();
		readonly Dictionary<string, ReuseRegistry<UICollectionReusableView>> supplementary = new Dictionary<string, ReuseRegistry<UICollectionReusableView>> ();
		readonly List<(NSIndexPath path, UICollectionViewCell cell)> loaded = new List<(NSIndexPath, UICollectionViewCell)> ();
		readonly List<UICollectionReusableView> supplementaryLoaded = new List<UICollectionReusableView> ();
		readonly List<NSIndexPath> selected = new List<NSIndexPath> ();
		UICollectionViewLayout layout;
		UICollectionViewSource source;
		bool loadedOnce;
		int updates;

		public UICollectionView () : this (CGRect.Empty, new UICollectionViewFlowLayout ()) { }
		public UICollectionView (CGRect frame, UICollectionViewLayout layout) : base (frame) { CollectionViewLayout = layout; }
		public UICollectionView (NSCoder coder) : base (coder) { CollectionViewLayout = new UICollectionViewFlowLayout (); }
		protected UICollectionView (NSObjectFlag t) : base (t) { CollectionViewLayout = new UICollectionViewFlowLayout (); }
		protected internal UICollectionView (NativeHandle handle) : base (handle) { CollectionViewLayout = new UICollectionViewFlowLayout (); }

		public virtual UICollectionViewLayout CollectionViewLayout {
			get => layout;
			set {
				layout = value ?? new UICollectionViewFlowLayout ();
				layout.AttachTo (this);
			}
		}

		public virtual void SetCollectionViewLayout (UICollectionViewLayout layout, bool animated) => CollectionViewLayout = layout;

		public virtual void SetCollectionViewLayout (UICollectionViewLayout layout, bool animated, UICompletionHandler completion)
		{
			CollectionViewLayout = layout;
			if (completion is not null)
				MainLoop.Post (() => completion (true));
		}

		public virtual UIView BackgroundView { get; set; }
		public virtual bool AllowsSelection { get; set; } = true;
		public virtual bool AllowsMultipleSelection { get; set; }
		public virtual bool PrefetchingEnabled { get; set; } = true;

		public virtual UICollectionViewSource Source {
			get => source;
			set { source = value; WeakDelegate = value; }
		}

		public NSObject WeakDataSource { get; set; }

		public IUICollectionViewDataSource DataSource {
			get => (IUICollectionViewDataSource) source ?? WeakDataSource as IUICollectionViewDataSource;
			set => WeakDataSource = value as NSObject;
		}

		public new IUICollectionViewDelegate Delegate {
			get => WeakDelegate as IUICollectionViewDelegate;
			set => WeakDelegate = value as NSObject;
		}

		IUICollectionViewDataSource Data => (IUICollectionViewDataSource) source ?? WeakDataSource as IUICollectionViewDataSource;

		IUICollectionViewDelegate Events => (IUICollectionViewDelegate) source ?? WeakDelegate as IUICollectionViewDelegate;

		public void RegisterClassForCell (Type cellType, string reuseIdentifier) =>
			cells.Register (reuseIdentifier, () => (UICollectionReusableView) NibLoader.CreateView (cellType, reuseIdentifier));

		public void RegisterClassForCell (Type cellType, NSString reuseIdentifier) => RegisterClassForCell (cellType, reuseIdentifier?.ToString ());

		public void RegisterNibForCell (UINib nib, string reuseIdentifier) =>
			cells.Register (reuseIdentifier, () => nib?.InstantiateView<UICollectionViewCell> (reuseIdentifier));

		public void RegisterNibForCell (UINib nib, NSString reuseIdentifier) => RegisterNibForCell (nib, reuseIdentifier?.ToString ());

		ReuseRegistry<UICollectionReusableView> Supplementary (string kind)
		{
			kind ??= "";
			if (!supplementary.TryGetValue (kind, out var r))
				supplementary [kind] = r = new ReuseRegistry<UICollectionReusableView> ();
			return r;
		}

		static string KindName (UICollectionElementKindSection kind) => kind == UICollectionElementKindSection.Header ? "UICollectionElementKindSectionHeader" : "UICollectionElementKindSectionFooter";

		public void RegisterClassForSupplementaryView (Type cellType, UICollectionElementKindSection section, string reuseIdentifier) =>
			Supplementary (KindName (section)).Register (reuseIdentifier, () => (UICollectionReusableView) NibLoader.CreateView (cellType, reuseIdentifier));

		public void RegisterClassForSupplementaryView (Type cellType, NSString kind, string reuseIdentifier) =>
			Supplementary (kind?.ToString ()).Register (reuseIdentifier, () => (UICollectionReusableView) NibLoader.CreateView (cellType, reuseIdentifier));

		public void RegisterNibForSupplementaryView (UINib nib, UICollectionElementKindSection section, string reuseIdentifier) =>
			Supplementary (KindName (section)).Register (reuseIdentifier, () => nib?.InstantiateView<UICollectionReusableView> (reuseIdentifier));

		public void RegisterNibForSupplementaryView (UINib nib, UICollectionElementKindSection section, NSString reuseIdentifier) =>
			RegisterNibForSupplementaryView (nib, section, reuseIdentifier?.ToString ());

		public void RegisterNibForSupplementaryView (UINib nib, NSString kind, NSString reuseIdentifier) =>
			Supplementary (kind?.ToString ()).Register (reuseIdentifier?.ToString (), () => nib?.InstantiateView<UICollectionReusableView> (reuseIdentifier?.ToString ()));

		public virtual UICollectionReusableView DequeueReusableCell (string reuseIdentifier, NSIndexPath indexPath)
		{
			var cell = cells.Dequeue (reuseIdentifier, out bool reused);
			if (cell is null)
				throw new InvalidOperationException ("could not dequeue a view of kind: UICollectionElementKindCell with identifier " + reuseIdentifier + " - must register a nib or a class for the identifier");
			if (reused)
				cell.PrepareForReuse ();
			return cell;
		}

		public virtual UICollectionReusableView DequeueReusableCell (NSString reuseIdentifier, NSIndexPath indexPath) => DequeueReusableCell (reuseIdentifier?.ToString (), indexPath);

		public virtual UICollectionReusableView DequeueReusableSupplementaryView (NSString kind, string identifier, NSIndexPath indexPath)
		{
			var view = Supplementary (kind?.ToString ()).Dequeue (identifier, out bool reused);
			if (view is null)
				throw new InvalidOperationException ("could not dequeue a view of kind: " + kind + " with identifier " + identifier);
			if (reused)
				view.PrepareForReuse ();
			return view;
		}

		public virtual UICollectionReusableView DequeueReusableSupplementaryView (NSString kind, NSString identifier, NSIndexPath indexPath) => DequeueReusableSupplementaryView (kind, identifier?.ToString (), indexPath);

		public virtual UICollectionReusableView DequeueReusableSupplementaryView (UICollectionElementKindSection kind, string identifier, NSIndexPath indexPath) => DequeueReusableSupplementaryView (new NSString (KindName (kind)), identifier, indexPath);

		public virtual UICollectionReusableView DequeueReusableSupplementaryView (UICollectionElementKindSection kind, NSString identifier, NSIndexPath indexPath) => DequeueReusableSupplementaryView (kind, identifier?.ToString (), indexPath);

		/// <summary>
		/// Rebuilds synchronously and creates a cell for every item, up to
		/// UITableView.MaxLoadedRows in total, whether or not it is on screen. UIKit instead defers
		/// the reload to the next layout pass and creates cells only for visible items.
		/// </summary>
		public virtual void ReloadData ()
		{
			foreach (var (path, cell) in loaded) {
				cell.RemoveFromSuperview ();
				cells.Recycle (cell.ReuseIdentifier, cell);
				source?.CellDisplayingEnded (this, cell, path);
			}
			loaded.Clear ();
			foreach (var v in supplementaryLoaded)
				v.RemoveFromSuperview ();
			supplementaryLoaded.Clear ();
			var data = Data;
			if (data is null) {
				DeviceScreen.Invalidate ();
				return;
			}
			var events = Events;
			layout?.PrepareLayout ();
			nint sections = data.NumberOfSections (this);
			int count = 0;
			var headerKind = new NSString (KindName (UICollectionElementKindSection.Header));
			for (nint s = 0; s < sections && count < UITableView.MaxLoadedRows; s++) {
				// A header is asked for only when a header class or nib has been registered, and
				// footers are never asked for in this stub. UIKit asks for every supplementary
				// view the layout places.
				if (supplementary.ContainsKey (headerKind.ToString ())) {
					var header = data.GetViewForSupplementaryElement (this, headerKind, NSIndexPath.FromItemSection (0, s));
					if (header is not null) {
						supplementaryLoaded.Add (header);
						AddSubview (header);
					}
				}
				nint items = data.GetItemsCount (this, s);
				for (nint i = 0; i < items && count < UITableView.MaxLoadedRows; i++, count++) {
					var path = NSIndexPath.FromItemSection (i, s);
					var cell = data.GetCell (this, path);
					if (cell is null)
						throw new InvalidOperationException ("The collection view's data source returned no cell for " + path);
					var attributes = layout?.LayoutAttributesForItem (path);
					if (attributes is not null)
						cell.Frame = attributes.Frame;
					loaded.Add ((path, cell));
					AddSubview (cell);
					cell.Selected = selected.Contains (path);
					events?.WillDisplayCell (this, cell, path);
				}
			}
			DeviceScreen.Invalidate ();
		}

		internal void EnsureLoaded ()
		{
			if (!loadedOnce && loaded.Count == 0 && Data is not null) {
				loadedOnce = true;
				ReloadData ();
			}
		}

		public override void LayoutSubviews ()
		{
			base.LayoutSubviews ();
			EnsureLoaded ();
		}

		void ReloadUnlessUpdating ()
		{
			if (updates == 0)
				ReloadData ();
		}

		/// <summary>
		/// Each of these edits reloads everything unless it runs inside PerformBatchUpdates, and
		/// the new counts are never checked against the old ones. UIKit applies the edit
		/// incrementally and throws when the data source's counts don't match it.
		/// </summary>
		public virtual void InsertItems (NSIndexPath [] indexPaths) => ReloadUnlessUpdating ();
		public virtual void DeleteItems (NSIndexPath [] indexPaths) => ReloadUnlessUpdating ();
		public virtual void ReloadItems (NSIndexPath [] indexPaths) => ReloadUnlessUpdating ();
		public virtual void MoveItem (NSIndexPath indexPath, NSIndexPath newIndexPath) => ReloadUnlessUpdating ();
		public virtual void InsertSections (NSIndexSet sections) => ReloadUnlessUpdating ();
		public virtual void DeleteSections (NSIndexSet sections) => ReloadUnlessUpdating ();
		public virtual void ReloadSections (NSIndexSet sections) => ReloadUnlessUpdating ();

		public virtual void PerformBatchUpdates (Action updates, UICompletionHandler completed)
		{
			this.updates++;
			try {
				updates?.Invoke ();
			} finally {
				if (--this.updates == 0)
					ReloadData ();
			}
			if (completed is not null)
				MainLoop.Post (() => completed (true));
		}

		public virtual System.Threading.Tasks.Task<bool> PerformBatchUpdatesAsync (Action updates)
		{
			var tcs = new System.Threading.Tasks.TaskCompletionSource<bool> ();
			PerformBatchUpdates (updates, finished => tcs.TrySetResult (finished));
			return tcs.Task;
		}

		public virtual nint NumberOfSections () => Data?.NumberOfSections (this) ?? 0;

		public virtual nint NumberOfItemsInSection (nint section) => Data?.GetItemsCount (this, section) ?? 0;

		public virtual UICollectionViewCell [] VisibleCells { get { EnsureLoaded (); return loaded.Select (l => l.cell).ToArray (); } }

		public virtual NSIndexPath [] IndexPathsForVisibleItems { get { EnsureLoaded (); return loaded.Select (l => l.path).ToArray (); } }

		public virtual UICollectionViewCell CellForItem (NSIndexPath indexPath) => loaded.FirstOrDefault (l => l.path.Equals (indexPath)).cell;

		public virtual NSIndexPath IndexPathForCell (UICollectionViewCell cell) => loaded.FirstOrDefault (l => l.cell == cell).path;

		public virtual NSIndexPath IndexPathForItemAtPoint (CGPoint point)
		{
			foreach (var (path, cell) in loaded)
				if (cell.Frame.Contains (point))
					return path;
			return null;
		}

		public virtual UICollectionViewLayoutAttributes GetLayoutAttributesForItem (NSIndexPath indexPath) => layout?.LayoutAttributesForItem (indexPath);

		public virtual UICollectionViewLayoutAttributes LayoutAttributesForItem (NSIndexPath indexPath) => layout?.LayoutAttributesForItem (indexPath);

		public virtual NSIndexPath [] GetIndexPathsForSelectedItems () => selected.ToArray ();

		/// <summary>
		/// The scroll position is ignored in this stub, unlike UIKit, which scrolls the item into
		/// view as asked unless the position is None.
		/// </summary>
		public virtual void SelectItem (NSIndexPath indexPath, bool animated, UICollectionViewScrollPosition scrollPosition)
		{
			if (indexPath is null)
				return;
			if (!AllowsMultipleSelection)
				selected.Clear ();
			if (!selected.Contains (indexPath))
				selected.Add (indexPath);
			var cell = CellForItem (indexPath);
			if (cell is not null)
				cell.Selected = true;
		}

		public virtual void DeselectItem (NSIndexPath indexPath, bool animated)
		{
			if (indexPath is null)
				return;
			selected.RemoveAll (p => p.Equals (indexPath));
			var cell = CellForItem (indexPath);
			if (cell is not null)
				cell.Selected = false;
		}

		/// <summary>
		/// Moves the content offset to the item's frame origin whatever the scroll position, unlike
		/// UIKit, which aligns the item to the requested edge or centre.
		/// </summary>
		public virtual void ScrollToItem (NSIndexPath indexPath, UICollectionViewScrollPosition scrollPosition, bool animated)
		{
			var attributes = layout?.LayoutAttributesForItem (indexPath);
			if (attributes is not null)
				SetContentOffset (attributes.Frame.Location, animated);
		}

		internal void TapItem (UICollectionViewCell cell)
		{
			var path = IndexPathForCell (cell);
			var events = Events;
			if (path is null || !AllowsSelection)
				return;
			if (events is not null && (!events.ShouldHighlightItem (this, path) || !events.ShouldSelectItem (this, path)))
				return;
			// Tapping an item that is already selected selects it again, even with multiple
			// selection, and ItemHighlighted is never called. UIKit instead deselects it in that
			// case, consults ShouldDeselectItem first, and sends the highlight callbacks on a tap.
			if (!AllowsMultipleSelection)
				foreach (var old in selected.ToArray ())
					if (!old.Equals (path)) {
						DeselectItem (old, false);
						events?.ItemDeselected (this, old);
					}
			SelectItem (path, false, UICollectionViewScrollPosition.None);
			events?.ItemSelected (this, path);
		}
	}

	[Register ("UICollectionViewController", true)]
	public class UICollectionViewController : UIViewController
	{
		UICollectionView collectionView;
		readonly UICollectionViewLayout initialLayout;

		public UICollectionViewController (UICollectionViewLayout layout) { initialLayout = layout; }
		public UICollectionViewController (string nibName, NSBundle bundle) : base (nibName, bundle) { }
		public UICollectionViewController (NSCoder coder) : base (coder) { }
		protected UICollectionViewController (NSObjectFlag t) : base (t) { }
		protected internal UICollectionViewController (NativeHandle handle) : base (handle) { }

		public UICollectionView CollectionView {
			get {
				if (collectionView is null) {
					collectionView = new UICollectionView (UIScreen.MainScreen.Bounds, initialLayout ?? new UICollectionViewFlowLayout ());
					View = collectionView;
				}
				return collectionView;
			}
			set { collectionView = value; View = value; }
		}

		public UICollectionViewLayout Layout => CollectionView.CollectionViewLayout;

		public override void LoadView () => View = CollectionView;
	}
}
