// Stand-in for UIKit.UITableView, UITableViewCell, UITableViewHeaderFooterView,
// UITableViewSource and the table protocols. ReloadData asks the source for sections, rows and
// cells (reusing dequeued cells) and keeps the loaded cells as subviews; a tap on a cell
// selects its row through the source, as a touch does.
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
	/// Table protocols, cell classes and the table view, plus Foundation's NSIndexSet. The table
	/// reads through Data and Events, which prefer Source over the weak data source and delegate.
	/// It pools cells per reuse identifier for dequeueing, and it turns row and section edits into
	/// one full reload when the outermost EndUpdates runs.
	/// </summary>
	public interface IUITableViewDataSource : INativeObject
	{
		[Export ("tableView:numberOfRowsInSection:")]
		nint RowsInSection (UITableView tableView, nint section);
		[Export ("tableView:cellForRowAtIndexPath:")]
		UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath);
		[Export ("numberOfSectionsInTableView:")]
		nint NumberOfSections (UITableView tableView) => 1;
		[Export ("tableView:titleForHeaderInSection:")]
		string TitleForHeader (UITableView tableView, nint section) => null;
		[Export ("tableView:titleForFooterInSection:")]
		string TitleForFooter (UITableView tableView, nint section) => null;
		[Export ("tableView:canEditRowAtIndexPath:")]
		bool CanEditRow (UITableView tableView, NSIndexPath indexPath) => false;
		[Export ("tableView:commitEditingStyle:forRowAtIndexPath:")]
		void CommitEditingStyle (UITableView tableView, UITableViewCellEditingStyle editingStyle, NSIndexPath indexPath) { }
	}

	public interface IUITableViewDelegate : IUIScrollViewDelegate
	{
		[Export ("tableView:didSelectRowAtIndexPath:")]
		void RowSelected (UITableView tableView, NSIndexPath indexPath) { }
		[Export ("tableView:didDeselectRowAtIndexPath:")]
		void RowDeselected (UITableView tableView, NSIndexPath indexPath) { }
		[Export ("tableView:willDisplayCell:forRowAtIndexPath:")]
		void WillDisplay (UITableView tableView, UITableViewCell cell, NSIndexPath indexPath) { }
		[Export ("tableView:heightForRowAtIndexPath:")]
		NFloat GetHeightForRow (UITableView tableView, NSIndexPath indexPath) => tableView.RowHeight;
		[Export ("tableView:viewForHeaderInSection:")]
		UIView GetViewForHeader (UITableView tableView, nint section) => null;
		[Export ("tableView:viewForFooterInSection:")]
		UIView GetViewForFooter (UITableView tableView, nint section) => null;
		[Export ("tableView:shouldHighlightRowAtIndexPath:")]
		bool ShouldHighlightRow (UITableView tableView, NSIndexPath rowIndexPath) => true;
		[Export ("tableView:willSelectRowAtIndexPath:")]
		NSIndexPath WillSelectRow (UITableView tableView, NSIndexPath indexPath) => indexPath;
	}

	[Register ("UITableViewSource", true)]
	public class UITableViewSource : NSObject, IUITableViewDataSource, IUITableViewDelegate
	{
		public UITableViewSource () { }
		protected UITableViewSource (NSObjectFlag t) : base (t) { }
		protected internal UITableViewSource (NativeHandle handle) : base (handle) { }

		public virtual nint RowsInSection (UITableView tableview, nint section) => throw new NotImplementedException ("RowsInSection is not overridden by " + GetType ().Name);
		public virtual UITableViewCell GetCell (UITableView tableView, NSIndexPath indexPath) => throw new NotImplementedException ("GetCell is not overridden by " + GetType ().Name);
		public virtual nint NumberOfSections (UITableView tableView) => 1;
		public virtual string TitleForHeader (UITableView tableView, nint section) => null;
		public virtual string TitleForFooter (UITableView tableView, nint section) => null;
		public virtual string [] SectionIndexTitles (UITableView tableView) => null;
		public virtual bool CanEditRow (UITableView tableView, NSIndexPath indexPath) => false;
		public virtual bool CanMoveRow (UITableView tableView, NSIndexPath indexPath) => false;
		public virtual void CommitEditingStyle (UITableView tableView, UITableViewCellEditingStyle editingStyle, NSIndexPath indexPath) { }
		public virtual void MoveRow (UITableView tableView, NSIndexPath sourceIndexPath, NSIndexPath destinationIndexPath) { }
		public virtual UITableViewCellEditingStyle EditingStyleForRow (UITableView tableView, NSIndexPath indexPath) => UITableViewCellEditingStyle.Delete;
		public virtual UITableViewRowAction [] EditActionsForRow (UITableView tableView, NSIndexPath indexPath) => null;
		public virtual UISwipeActionsConfiguration GetTrailingSwipeActionsConfiguration (UITableView tableView, NSIndexPath indexPath) => null;
		public virtual UISwipeActionsConfiguration GetLeadingSwipeActionsConfiguration (UITableView tableView, NSIndexPath indexPath) => null;
		public virtual string TitleForDeleteConfirmation (UITableView tableView, NSIndexPath indexPath) => "Delete";
		public virtual void RowSelected (UITableView tableView, NSIndexPath indexPath) { }
		public virtual void RowDeselected (UITableView tableView, NSIndexPath indexPath) { }
		public virtual NSIndexPath WillSelectRow (UITableView tableView, NSIndexPath indexPath) => indexPath;
		public virtual NSIndexPath WillDeselectRow (UITableView tableView, NSIndexPath indexPath) => indexPath;
		public virtual bool ShouldHighlightRow (UITableView tableView, NSIndexPath rowIndexPath) => true;
		public virtual void RowHighlighted (UITableView tableView, NSIndexPath rowIndexPath) { }
		public virtual void RowUnhighlighted (UITableView tableView, NSIndexPath rowIndexPath) { }
		public virtual void AccessoryButtonTapped (UITableView tableView, NSIndexPath indexPath) { }
		public virtual void WillDisplay (UITableView tableView, UITableViewCell cell, NSIndexPath indexPath) { }
		public virtual void CellDisplayingEnded (UITableView tableView, UITableViewCell cell, NSIndexPath indexPath) { }
		public virtual void WillDisplayHeaderView (UITableView tableView, UIView headerView, nint section) { }
		public virtual void WillDisplayFooterView (UITableView tableView, UIView footerView, nint section) { }
		public virtual NFloat GetHeightForRow (UITableView tableView, NSIndexPath indexPath) => tableView.RowHeight;
		public virtual NFloat EstimatedHeight (UITableView tableView, NSIndexPath indexPath) => tableView.EstimatedRowHeight;
		public virtual NFloat GetHeightForHeader (UITableView tableView, nint section) => tableView.SectionHeaderHeight;
		public virtual NFloat GetHeightForFooter (UITableView tableView, nint section) => tableView.SectionFooterHeight;
		public virtual NFloat EstimatedHeightForHeader (UITableView tableView, nint section) => tableView.SectionHeaderHeight;
		public virtual UIView GetViewForHeader (UITableView tableView, nint section) => null;
		public virtual UIView GetViewForFooter (UITableView tableView, nint section) => null;
		public virtual nint IndentationLevel (UITableView tableView, NSIndexPath indexPath) => 0;
		public virtual void Scrolled (UIScrollView scrollView) { }
		public virtual void DraggingStarted (UIScrollView scrollView) { }
		public virtual void DraggingEnded (UIScrollView scrollView, bool willDecelerate) { }
		public virtual void DecelerationEnded (UIScrollView scrollView) { }
		public virtual void DecelerationStarted (UIScrollView scrollView) { }
		public virtual void ScrollAnimationEnded (UIScrollView scrollView) { }
		public virtual void WillEndDragging (UIScrollView scrollView, CGPoint velocity, ref CGPoint targetContentOffset) { }
		public virtual void ScrolledToTop (UIScrollView scrollView) { }
	}

	public class UITableViewRowAction : NSObject
	{
		/// <summary>
		/// The style argument is dropped and there is no Style property, unlike UIKit's row action.
		/// </summary>
		public static UITableViewRowAction Create (UITableViewRowActionStyle style, string title, Action<UITableViewRowAction, NSIndexPath> handler) => new UITableViewRowAction { Title = title, Handler = handler };
		public string Title { get; set; }
		public UIColor BackgroundColor { get; set; }
		internal Action<UITableViewRowAction, NSIndexPath> Handler { get; set; }
	}

	public enum UITableViewRowActionStyle : long { Default, Destructive = Default, Normal }

	public enum UIContextualActionStyle : long { Normal, Destructive }

	public delegate void UIContextualActionHandler (UIContextualAction action, UIView sourceView, Action<bool> completionHandler);

	public class UIContextualAction : NSObject
	{
		/// <summary>
		/// Here too the style is not kept, though UIKit's contextual action exposes it.
		/// </summary>
		public static UIContextualAction FromContextualActionStyle (UIContextualActionStyle style, string title, UIContextualActionHandler handler) => new UIContextualAction { Title = title, Handler = handler };
		public string Title { get; set; }
		public UIColor BackgroundColor { get; set; }
		public UIImage Image { get; set; }
		public UIContextualActionHandler Handler { get; private set; }
	}

	public class UISwipeActionsConfiguration : NSObject
	{
		public static UISwipeActionsConfiguration FromActions (UIContextualAction [] actions) => new UISwipeActionsConfiguration { Actions = actions };
		public UIContextualAction [] Actions { get; private set; }
		public bool PerformsFirstActionWithFullSwipe { get; set; } = true;
	}

	// The cells a table or collection view was given to reuse, by reuse identifier.
	sealed class ReuseRegistry<TCell> where TCell : UIView
	{
		readonly Dictionary<string, Func<TCell>> makers = new Dictionary<string, Func<TCell>> ();
		readonly Dictionary<string, Queue<TCell>> pool = new Dictionary<string, Queue<TCell>> ();

		public void Register (string id, Func<TCell> maker)
		{
			makers [id ?? ""] = maker;
		}

		public bool IsRegistered (string id) => makers.ContainsKey (id ?? "");

		public void Recycle (string id, TCell cell)
		{
			if (id is null)
				return;
			if (!pool.TryGetValue (id, out var q))
				pool [id] = q = new Queue<TCell> ();
			q.Enqueue (cell);
		}

		public TCell Dequeue (string id, out bool reused)
		{
			reused = false;
			if (pool.TryGetValue (id ?? "", out var q) && q.Count > 0) {
				reused = true;
				return q.Dequeue ();
			}
			return makers.TryGetValue (id ?? "", out var maker) ? maker () : null;
		}
	}

	[Register ("UITableView", true)]
	public class UITableView : UIScrollView
	{
		public static readonly NFloat AutomaticDimension = -1;

		// The most rows one reload loads: a phone shows a screenful, and the text screen a page.
		internal const int MaxLoadedRows = 200;

		readonly ReuseRegistry<UITableViewCell> cells = new ReuseRegistry<UITableViewCell> ();
		readonly ReuseRegistry<UITableViewHeaderFooterView> headers = new ReuseRegistry<UITableViewHeaderFooterView> ();
		readonly List<(NSIndexPath path, UITableViewCell cell)> loaded = new List<(NSIndexPath, UITableViewCell)> ();
		readonly List<UIView> sectionViews = new List<UIView> ();
		readonly List<NSIndexPath> selected = new List<NSIndexPath> ();
		UITableViewSource source;
		UIView tableHeaderView, tableFooterView, backgroundView;
		int updates;

		public UITableView () { }
		public UITableView (CGRect frame) : base (frame) { }
		public UITableView (CGRect frame, UITableViewStyle style) : base (frame) { Style = style; }
		public UITableView (NSCoder coder) : base (coder) { }
		protected UITableView (NSObjectFlag t) : base (t) { }
		protected internal UITableView (NativeHandle handle) : base (handle) { }

		public virtual UITableViewStyle Style { get; }
		public virtual NFloat RowHeight { get; set; } = AutomaticDimension;
		public virtual NFloat EstimatedRowHeight { get; set; } = AutomaticDimension;
		public virtual NFloat SectionHeaderHeight { get; set; } = AutomaticDimension;
		public virtual NFloat SectionFooterHeight { get; set; } = AutomaticDimension;
		public virtual NFloat EstimatedSectionHeaderHeight { get; set; } = AutomaticDimension;
		public virtual NFloat EstimatedSectionFooterHeight { get; set; } = AutomaticDimension;
		public virtual NFloat SectionHeaderTopPadding { get; set; }
		public virtual UITableViewCellSeparatorStyle SeparatorStyle { get; set; } = UITableViewCellSeparatorStyle.SingleLine;
		public virtual UIColor SeparatorColor { get; set; }
		public virtual UIEdgeInsets SeparatorInset { get; set; }
		public virtual bool AllowsSelection { get; set; } = true;
		public virtual bool AllowsMultipleSelection { get; set; }
		public virtual bool AllowsSelectionDuringEditing { get; set; }
		public virtual bool Editing { get; set; }
		public virtual bool RemembersLastFocusedIndexPath { get; set; }
		public virtual UIColor SectionIndexColor { get; set; }
		public virtual UIColor SectionIndexBackgroundColor { get; set; }
		public virtual bool CellLayoutMarginsFollowReadableWidth { get; set; }
		public virtual bool InsetsContentViewsToSafeArea { get; set; } = true;

		public virtual UIView TableHeaderView { get => tableHeaderView; set { Replace (ref tableHeaderView, value, 0); } }
		public virtual UIView TableFooterView { get => tableFooterView; set { Replace (ref tableFooterView, value, -1); } }
		/// <summary>
		/// Only stored, never added as a subview, whereas UIKit places it behind the table's
		/// content.
		/// </summary>
		public virtual UIView BackgroundView { get => backgroundView; set { backgroundView = value; } }

		void Replace (ref UIView slot, UIView value, int index)
		{
			slot?.RemoveFromSuperview ();
			slot = value;
			if (value is not null)
				InsertSubview (value, index < 0 ? SubviewList.Count : index);
		}

		public virtual UITableViewSource Source {
			get => source;
			set {
				source = value;
				WeakDelegate = value;
			}
		}

		public NSObject WeakDataSource { get; set; }

		public IUITableViewDataSource DataSource {
			get => (IUITableViewDataSource) source ?? WeakDataSource as IUITableViewDataSource;
			set { WeakDataSource = value as NSObject; }
		}

		public new IUITableViewDelegate Delegate {
			get => WeakDelegate as IUITableViewDelegate;
			set => WeakDelegate = value as NSObject;
		}

		IUITableViewDataSource Data => (IUITableViewDataSource) source ?? WeakDataSource as IUITableViewDataSource;

		IUITableViewDelegate Events => (IUITableViewDelegate) source ?? WeakDelegate as IUITableViewDelegate;

		// Registering cells and header views for reuse.
		public void RegisterClassForCellReuse (Type cellType, string reuseIdentifier) =>
			cells.Register (reuseIdentifier, () => (UITableViewCell) NibLoader.CreateView (cellType, reuseIdentifier));

		public void RegisterClassForCellReuse (Type cellType, NSString reuseIdentifier) => RegisterClassForCellReuse (cellType, reuseIdentifier?.ToString ());

		public virtual void RegisterNibForCellReuse (UINib nib, string reuseIdentifier) =>
			cells.Register (reuseIdentifier, () => nib?.InstantiateView<UITableViewCell> (reuseIdentifier));

		public virtual void RegisterNibForCellReuse (UINib nib, NSString reuseIdentifier) => RegisterNibForCellReuse (nib, reuseIdentifier?.ToString ());

		public void RegisterClassForHeaderFooterViewReuse (Type cellType, string reuseIdentifier) =>
			headers.Register (reuseIdentifier, () => (UITableViewHeaderFooterView) NibLoader.CreateView (cellType, reuseIdentifier));

		public void RegisterClassForHeaderFooterViewReuse (Type cellType, NSString reuseIdentifier) => RegisterClassForHeaderFooterViewReuse (cellType, reuseIdentifier?.ToString ());

		public virtual void RegisterNibForHeaderFooterViewReuse (UINib nib, string reuseIdentifier) =>
			headers.Register (reuseIdentifier, () => nib?.InstantiateView<UITableViewHeaderFooterView> (reuseIdentifier));

		public virtual void RegisterNibForHeaderFooterViewReuse (UINib nib, NSString reuseIdentifier) => RegisterNibForHeaderFooterViewReuse (nib, reuseIdentifier?.ToString ());

		public virtual UITableViewCell DequeueReusableCell (string identifier)
		{
			var cell = cells.Dequeue (identifier, out bool reused);
			if (cell is not null && reused)
				cell.PrepareForReuse ();
			return cell;
		}

		public virtual UITableViewCell DequeueReusableCell (NSString identifier) => DequeueReusableCell (identifier?.ToString ());

		/// <summary>
		/// UIKit throws an Objective-C exception for an unregistered identifier; the stub throws
		/// InvalidOperationException instead.
		/// </summary>
		public virtual UITableViewCell DequeueReusableCell (string reuseIdentifier, NSIndexPath indexPath)
		{
			var cell = DequeueReusableCell (reuseIdentifier);
			if (cell is null)
				throw new InvalidOperationException ("unable to dequeue a cell with identifier " + reuseIdentifier + " - must register a nib or a class for the identifier");
			return cell;
		}

		public virtual UITableViewCell DequeueReusableCell (NSString reuseIdentifier, NSIndexPath indexPath) => DequeueReusableCell (reuseIdentifier?.ToString (), indexPath);

		public virtual UITableViewHeaderFooterView DequeueReusableHeaderFooterView (string reuseIdentifier)
		{
			var view = headers.Dequeue (reuseIdentifier, out bool reused);
			if (view is not null && reused)
				view.PrepareForReuse ();
			return view;
		}

		public virtual UITableViewHeaderFooterView DequeueReusableHeaderFooterView (NSString reuseIdentifier) => DequeueReusableHeaderFooterView (reuseIdentifier?.ToString ());

		// Loading: the source is asked for every section, row and cell, up to a page's worth.
		public virtual void ReloadData ()
		{
			var data = Data;
			foreach (var (path, cell) in loaded) {
				Events?.GetType ();
				cell.RemoveFromSuperview ();
				cells.Recycle (cell.ReuseIdentifier, cell);
				if (source is not null)
					source.CellDisplayingEnded (this, cell, path);
			}
			loaded.Clear ();
			foreach (var v in sectionViews) {
				v.RemoveFromSuperview ();
				if (v is UITableViewHeaderFooterView hf)
					headers.Recycle (hf.ReuseIdentifier, hf);
			}
			sectionViews.Clear ();
			if (data is null) {
				DeviceScreen.Invalidate ();
				return;
			}
			var events = Events;
			nint sections = data.NumberOfSections (this);
			int count = 0;
			int insertAt = tableHeaderView is null ? 0 : 1;
			for (nint s = 0; s < sections && count < MaxLoadedRows; s++) {
				var header = events?.GetViewForHeader (this, s);
				var title = data.TitleForHeader (this, s);
				if (header is null && title is not null)
					header = new UILabel { Text = title };
				if (header is not null) {
					sectionViews.Add (header);
					InsertSubview (header, insertAt++);
					// Footers get no WillDisplayFooterView call here, and the delegate is never
					// asked for a row or header height, unlike UIKit.
					source?.WillDisplayHeaderView (this, header, s);
				}
				nint rows = data.RowsInSection (this, s);
				for (nint r = 0; r < rows && count < MaxLoadedRows; r++, count++) {
					var path = NSIndexPath.FromRowSection (r, s);
					var cell = data.GetCell (this, path);
					if (cell is null)
						throw new InvalidOperationException ("The table view's data source returned no cell for " + path);
					loaded.Add ((path, cell));
					InsertSubview (cell, insertAt++);
					cell.Selected = selected.Contains (path);
					events?.WillDisplay (this, cell, path);
				}
				var footer = events?.GetViewForFooter (this, s);
				var footerTitle = data.TitleForFooter (this, s);
				if (footer is null && footerTitle is not null)
					footer = new UILabel { Text = footerTitle };
				if (footer is not null) {
					sectionViews.Add (footer);
					InsertSubview (footer, insertAt++);
				}
			}
			// Every row counts as 44 points and headers and footers count as nothing here; UIKit
			// sums the real row, header and footer heights. With 3 rows this gives a height of
			// 132.
			ContentSize = new CGSize (Frame.Width, count * 44);
			DeviceScreen.Invalidate ();
		}

		internal void EnsureLoaded ()
		{
			if (loaded.Count == 0 && Data is not null && !loadedOnce) {
				loadedOnce = true;
				ReloadData ();
			}
		}

		bool loadedOnce;

		public override void LayoutSubviews ()
		{
			base.LayoutSubviews ();
			EnsureLoaded ();
		}

		/// <summary>
		/// Every row and section edit reloads the whole table here instead of updating just those
		/// rows with animation, and UIKit's check that the new counts match the edit is absent.
		/// </summary>
		public virtual void ReloadRows (NSIndexPath [] atIndexPaths, UITableViewRowAnimation withRowAnimation) => ReloadUnlessUpdating ();
		public virtual void InsertRows (NSIndexPath [] atIndexPaths, UITableViewRowAnimation withRowAnimation) => ReloadUnlessUpdating ();
		public virtual void DeleteRows (NSIndexPath [] atIndexPaths, UITableViewRowAnimation withRowAnimation) => ReloadUnlessUpdating ();
		public virtual void MoveRow (NSIndexPath fromIndexPath, NSIndexPath toIndexPath) => ReloadUnlessUpdating ();
		public virtual void ReloadSections (NSIndexSet sections, UITableViewRowAnimation withRowAnimation) => ReloadUnlessUpdating ();
		public virtual void InsertSections (NSIndexSet sections, UITableViewRowAnimation withRowAnimation) => ReloadUnlessUpdating ();
		public virtual void DeleteSections (NSIndexSet sections, UITableViewRowAnimation withRowAnimation) => ReloadUnlessUpdating ();
		public virtual void ReloadSectionIndexTitles () { }

		void ReloadUnlessUpdating ()
		{
			if (updates == 0)
				ReloadData ();
		}

		public virtual void BeginUpdates () => updates++;

		public virtual void EndUpdates ()
		{
			if (updates > 0 && --updates == 0)
				ReloadData ();
		}

		public virtual void PerformBatchUpdates (Action updates, Action<bool> completion)
		{
			BeginUpdates ();
			try {
				updates?.Invoke ();
			} finally {
				EndUpdates ();
			}
			if (completion is not null)
				MainLoop.Post (() => completion (true));
		}

		public virtual nint NumberOfSections () => Data?.NumberOfSections (this) ?? 0;

		public virtual nint NumberOfRowsInSection (nint section) => Data?.RowsInSection (this, section) ?? 0;

		public virtual UITableViewCell [] VisibleCells {
			get { EnsureLoaded (); return loaded.Select (l => l.cell).ToArray (); }
		}

		public virtual NSIndexPath [] IndexPathsForVisibleRows {
			get { EnsureLoaded (); return loaded.Select (l => l.path).ToArray (); }
		}

		public virtual UITableViewCell CellAt (NSIndexPath ns) => loaded.FirstOrDefault (l => l.path.Equals (ns)).cell;

		public virtual NSIndexPath IndexPathForCell (UITableViewCell cell) => loaded.FirstOrDefault (l => l.cell == cell).path;

		/// <summary>
		/// Assumes 44-point rows starting at y 0 and clamps, so a point past the end gives the last
		/// loaded row; UIKit returns null for a point on no row. For y 100, 100 / 44 truncates to
		/// 2, giving the third loaded row.
		/// </summary>
		public virtual NSIndexPath IndexPathForRowAtPoint (CGPoint point) => loaded.Count == 0 ? null : loaded [Math.Clamp ((int) ((double) point.Y / 44), 0, loaded.Count - 1)].path;

		/// <summary>
		/// Always null here; UIKit returns the visible header view for the section.
		/// </summary>
		public virtual UITableViewHeaderFooterView GetHeaderView (nint section) => null;

		public virtual CGRect RectForRowAtIndexPath (NSIndexPath indexPath)
		{
			// A row that is not loaded has index -1 and so gets row 0's rect, where UIKit computes
			// the geometry of any row.
			int i = loaded.FindIndex (l => l.path.Equals (indexPath));
			return new CGRect (0, Math.Max (0, i) * 44, Frame.Width, 44);
		}

		/// <summary>
		/// Both rects are fixed at the top with a height of 44 points here, whatever the section.
		/// </summary>
		public virtual CGRect RectForSection (nint section) => new CGRect (0, 0, Frame.Width, 44);

		public virtual CGRect RectForHeaderInSection (nint section) => new CGRect (0, 0, Frame.Width, 44);

		public virtual NSIndexPath IndexPathForSelectedRow => selected.FirstOrDefault ();

		public virtual NSIndexPath [] IndexPathsForSelectedRows => selected.Count == 0 ? null : selected.ToArray ();

		/// <summary>
		/// The scroll position is ignored here; UIKit scrolls the row into view unless the position
		/// is None.
		/// </summary>
		public virtual void SelectRow (NSIndexPath indexPath, bool animated, UITableViewScrollPosition scrollPosition)
		{
			if (indexPath is null)
				return;
			if (!AllowsMultipleSelection)
				selected.Clear ();
			if (!selected.Contains (indexPath))
				selected.Add (indexPath);
			var cell = CellAt (indexPath);
			if (cell is not null)
				cell.Selected = true;
		}

		public virtual void DeselectRow (NSIndexPath indexPath, bool animated)
		{
			if (indexPath is null)
				return;
			selected.RemoveAll (p => p.Equals (indexPath));
			var cell = CellAt (indexPath);
			if (cell is not null)
				cell.Selected = false;
		}

		public virtual void ScrollToRow (NSIndexPath indexPath, UITableViewScrollPosition atScrollPosition, bool animated) =>
			SetContentOffset (RectForRowAtIndexPath (indexPath).Location, animated);

		/// <summary>
		/// Empty here; UIKit scrolls to the selected row.
		/// </summary>
		public virtual void ScrollToNearestSelectedRow (UITableViewScrollPosition atScrollPosition, bool animated) { }

		public virtual void SetEditing (bool editing, bool animated) => Editing = editing;

		// A tap on a row from the device: highlight, will-select, select, as a touch does.
		internal void TapRow (UITableViewCell cell)
		{
			var path = IndexPathForCell (cell);
			var events = Events;
			if (path is null || !AllowsSelection || !cell.UserInteractionEnabled)
				return;
			if (events is not null && !events.ShouldHighlightRow (this, path))
				return;
			var target = events is null ? path : events.WillSelectRow (this, path);
			if (target is null)
				return;
			if (!AllowsMultipleSelection)
				foreach (var old in selected.ToArray ())
					if (!old.Equals (target)) {
						DeselectRow (old, false);
						events?.RowDeselected (this, old);
					}
			if (AllowsMultipleSelection && selected.Contains (target)) {
				DeselectRow (target, false);
				events?.RowDeselected (this, target);
				return;
			}
			SelectRow (target, false, UITableViewScrollPosition.None);
			events?.RowSelected (this, target);
		}

		internal IReadOnlyList<(NSIndexPath path, UITableViewCell cell)> LoadedCells => loaded;
	}

	[Register ("UITableViewCell", true)]
	public class UITableViewCell : UIView
	{
		UIView contentView;
		UILabel textLabel, detailTextLabel;
		UIImageView imageView;
		UIView accessoryView;
		bool selected;

		public UITableViewCell () { Init (); }
		public UITableViewCell (CGRect frame) : base (frame) { Init (); }
		public UITableViewCell (NSCoder coder) : base (coder) { Init (); }
		public UITableViewCell (UITableViewCellStyle style, string reuseIdentifier) { Style = style; ReuseIdentifier = reuseIdentifier is null ? null : new NSString (reuseIdentifier); Init (); }
		public UITableViewCell (UITableViewCellStyle style, NSString reuseIdentifier) { Style = style; ReuseIdentifier = reuseIdentifier; Init (); }
		protected UITableViewCell (NSObjectFlag t) : base (t) { Init (); }
		protected internal UITableViewCell (NativeHandle handle) : base (handle) { Init (); }

		void Init ()
		{
			contentView = new UIView ();
			AddSubview (contentView);
		}

		internal UITableViewCellStyle Style { get; }
		public virtual NSString ReuseIdentifier { get; internal set; }
		public virtual UIView ContentView => contentView;
		public virtual UILabel TextLabel => textLabel ??= AddToContent (new UILabel ());
		/// <summary>
		/// Created for every cell style here, while UIKit gives null for cells of the Default
		/// style.
		/// </summary>
		public virtual UILabel DetailTextLabel => detailTextLabel ??= AddToContent (new UILabel ());
		public virtual UIImageView ImageView => imageView ??= AddToContent (new UIImageView ());
		public virtual UIView BackgroundView { get; set; }
		public virtual UIView SelectedBackgroundView { get; set; }
		public virtual UIView MultipleSelectionBackgroundView { get; set; }
		public virtual UITableViewCellSelectionStyle SelectionStyle { get; set; } = UITableViewCellSelectionStyle.Default;
		public virtual UITableViewCellAccessory Accessory { get; set; }
		public virtual UITableViewCellAccessory EditingAccessory { get; set; }
		public virtual UITableViewCellEditingStyle EditingStyle => UITableViewCellEditingStyle.None;
		public virtual UIView EditingAccessoryView { get; set; }
		public virtual UIEdgeInsets SeparatorInset { get; set; }
		public virtual nint IndentationLevel { get; set; }
		public virtual NFloat IndentationWidth { get; set; } = 10;
		public virtual bool ShouldIndentWhileEditing { get; set; } = true;
		public virtual bool ShowsReorderControl { get; set; }
		public virtual bool Editing { get; set; }
		public virtual bool FocusStyle { get; set; }
		public virtual bool Highlighted { get; set; }

		public virtual UIView AccessoryView {
			get => accessoryView;
			set {
				accessoryView?.RemoveFromSuperview ();
				accessoryView = value;
				if (value is not null)
					AddSubview (value);
			}
		}

		UILabel AddToContent (UILabel label)
		{
			contentView.AddSubview (label);
			return label;
		}

		UIImageView AddToContent (UIImageView view)
		{
			contentView.AddSubview (view);
			return view;
		}

		public virtual bool Selected { get => selected; set => SetSelected (value, false); }

		public virtual void SetSelected (bool selected, bool animated)
		{
			this.selected = selected;
			DeviceScreen.Invalidate ();
		}

		public virtual void SetHighlighted (bool highlighted, bool animated) => Highlighted = highlighted;

		public virtual void SetEditing (bool editing, bool animated) => Editing = editing;

		public virtual void PrepareForReuse () { }

		public virtual void WillTransitionToState (UITableViewCellState mask) { }

		public virtual void DidTransitionToState (UITableViewCellState mask) { }
	}

	[Flags]
	public enum UITableViewCellState : ulong { DefaultMask = 0, ShowingEditControlMask = 1, ShowingDeleteConfirmationMask = 2 }

	[Register ("UITableViewHeaderFooterView", true)]
	public class UITableViewHeaderFooterView : UIView
	{
		readonly UIView contentView = new UIView ();
		UILabel textLabel, detailTextLabel;

		public UITableViewHeaderFooterView () { AddSubview (contentView); }
		public UITableViewHeaderFooterView (CGRect frame) : base (frame) { AddSubview (contentView); }
		public UITableViewHeaderFooterView (NSString reuseIdentifier) { ReuseIdentifier = reuseIdentifier; AddSubview (contentView); }
		public UITableViewHeaderFooterView (NSCoder coder) : base (coder) { AddSubview (contentView); }
		protected UITableViewHeaderFooterView (NSObjectFlag t) : base (t) { AddSubview (contentView); }
		protected internal UITableViewHeaderFooterView (NativeHandle handle) : base (handle) { AddSubview (contentView); }

		public virtual NSString ReuseIdentifier { get; internal set; }
		public virtual UIView ContentView => contentView;
		public virtual UIView BackgroundView { get; set; }

		public virtual UILabel TextLabel {
			get {
				if (textLabel is null)
					contentView.AddSubview (textLabel = new UILabel ());
				return textLabel;
			}
		}

		public virtual UILabel DetailTextLabel {
			get {
				if (detailTextLabel is null)
					contentView.AddSubview (detailTextLabel = new UILabel ());
				return detailTextLabel;
			}
		}

		public virtual void PrepareForReuse () { }
	}

	[Register ("UITableViewController", true)]
	public class UITableViewController : UIViewController
	{
		UITableView tableView;

		public UITableViewController () { }
		public UITableViewController (UITableViewStyle withStyle) { Style = withStyle; }
		public UITableViewController (string nibName, NSBundle bundle) : base (nibName, bundle) { }
		public UITableViewController (NSCoder coder) : base (coder) { }
		protected UITableViewController (NSObjectFlag t) : base (t) { }
		protected internal UITableViewController (NativeHandle handle) : base (handle) { }

		internal UITableViewStyle Style { get; }

		public UITableView TableView {
			get {
				if (tableView is null) {
					tableView = new UITableView (UIScreen.MainScreen.Bounds, Style);
					View = tableView;
				}
				return tableView;
			}
			set {
				tableView = value;
				View = value;
			}
		}

		public override void LoadView () => View = TableView;

		public UIRefreshControl RefreshControl { get => TableView.RefreshControl; set => TableView.RefreshControl = value; }

		public bool ClearsSelectionOnViewWillAppear { get; set; } = true;
	}
}

namespace Foundation
{
	using System.Collections.Generic;

	public class NSIndexSet : NSObject, IEnumerable<nuint>
	{
		readonly SortedSet<nuint> indexes = new SortedSet<nuint> ();

		public NSIndexSet () { }
		public NSIndexSet (nuint index) { indexes.Add (index); }
		public NSIndexSet (int index) { indexes.Add ((nuint) index); }

		public static NSIndexSet FromNSRange (NSRange indexRange)
		{
			var set = new NSIndexSet ();
			for (nint i = 0; i < indexRange.Length; i++)
				set.indexes.Add ((nuint) (indexRange.Location + i));
			return set;
		}

		public static NSIndexSet FromArray (int [] items)
		{
			var set = new NSIndexSet ();
			foreach (var i in items)
				set.indexes.Add ((nuint) i);
			return set;
		}

		public nuint Count => (nuint) indexes.Count;
		/// <summary>
		/// An empty set gives nuint.MaxValue here, whereas Foundation reports NSNotFound, which is
		/// NSIntegerMax.
		/// </summary>
		public nuint FirstIndex => indexes.Count == 0 ? nuint.MaxValue : indexes.Min;
		public nuint LastIndex => indexes.Count == 0 ? nuint.MaxValue : indexes.Max;
		public bool Contains (nuint index) => indexes.Contains (index);

		public IEnumerator<nuint> GetEnumerator () => indexes.GetEnumerator ();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator () => indexes.GetEnumerator ();
	}
}
