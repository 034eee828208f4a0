// Stand-in for AndroidX.RecyclerView.Widget: a recycler view lays out every item of its adapter
// (the text screen has room for all): for each position it asks the adapter for the view type,
// a view holder and its binding, and shows the holder's item view; adapter notifications lay it
// out again on the main loop (a changed item is bound again in its holder). Layout managers,
// decorations, snap helpers and scroll listeners keep their settings.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        public const int ScrollStateIdle = 0;
        public const int ScrollStateDragging = 1;
        public const int ScrollStateSettling = 2;
        public const int NoPosition = -1;

        Adapter _adapter;
        LayoutManager _layoutManager;
        readonly List<ItemDecoration> _decorations = new List<ItemDecoration>();
        readonly List<OnScrollListener> _scrollListeners = new List<OnScrollListener>();
        readonly List<ViewHolder> _holders = new List<ViewHolder>();
        /// <summary>
        /// GetItemAnimator always returns this SimpleItemAnimator and there is no setter. AndroidX
        /// starts with a DefaultItemAnimator instead. No animation ever runs here.
        /// </summary>
        readonly ItemAnimator _animator = new SimpleItemAnimator();
        bool _layoutPosted;

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal override bool IsList => true;

        public bool HasFixedSize { get; set; }

        public int ScrollState { get; private set; }

        public Adapter GetAdapter() => _adapter;

        /// <summary>
        /// OnAttachedToRecyclerView and OnDetachedFromRecyclerView are never called here. AndroidX
        /// calls them on the new and old adapter.
        /// </summary>
        public virtual void SetAdapter(Adapter adapter)
        {
            if (_adapter == adapter)
                return;
            _adapter?.Observers.Remove(this);
            ClearHolders();
            _adapter = adapter;
            _adapter?.Observers.Add(this);
            RequestItemsLayout();
        }

        public LayoutManager GetLayoutManager() => _layoutManager;

        public virtual void SetLayoutManager(LayoutManager layout)
        {
            _layoutManager = layout;
            if (layout != null)
                layout.RecyclerView = this;
            RequestItemsLayout();
        }

        /// <summary>
        /// Decorations are only stored. GetItemOffsets and OnDraw are never called, unlike
        /// AndroidX, which uses them for spacing and drawing.
        /// </summary>
        public void AddItemDecoration(ItemDecoration decor) => _decorations.Add(decor);

        public void RemoveItemDecoration(ItemDecoration decor) => _decorations.Remove(decor);

        public int ItemDecorationCount => _decorations.Count;

        public void AddOnScrollListener(OnScrollListener listener) => _scrollListeners.Add(listener);

        public void RemoveOnScrollListener(OnScrollListener listener) => _scrollListeners.Remove(listener);

        public void ClearOnScrollListeners() => _scrollListeners.Clear();

        public ItemAnimator GetItemAnimator() => _animator;

        public virtual void OnScrollStateChanged(int state) { }

        /// <summary>
        /// Nothing moves and OnScrolled is never called. State callbacks, including this view's own
        /// OnScrollStateChanged, run only when a scroll listener is registered, unlike AndroidX.
        /// </summary>
        public virtual void ScrollToPosition(int position) => ScrollTo(position);

        public virtual void SmoothScrollToPosition(int position) => ScrollTo(position);

        /// <summary>Every item is on the screen text, so a scroll moves nothing; listeners still see
        /// a scroll start and settle.</summary>
        void ScrollTo(int position)
        {
            if (_scrollListeners.Count == 0)
                return;
            SetScrollState(ScrollStateSettling);
            Device.Post(() => SetScrollState(ScrollStateIdle));
        }

        void SetScrollState(int state)
        {
            if (ScrollState == state)
                return;
            ScrollState = state;
            OnScrollStateChanged(state);
            foreach (var l in _scrollListeners.ToArray())
                l.OnScrollStateChanged(this, state);
        }

        public int GetChildAdapterPosition(View child) => _holders.FindIndex(h => h.ItemView == child);

        public int GetChildLayoutPosition(View child) => GetChildAdapterPosition(child);

        /// <summary>
        /// Gives null for a view that is not a child of this list. AndroidX throws
        /// IllegalArgumentException instead.
        /// </summary>
        public ViewHolder GetChildViewHolder(View child) => _holders.FirstOrDefault(h => h.ItemView == child);

        public ViewHolder FindViewHolderForAdapterPosition(int position)
        {
            LayoutNow();
            return position >= 0 && position < _holders.Count ? _holders[position] : null;
        }

        public ViewHolder FindViewHolderForLayoutPosition(int position) => FindViewHolderForAdapterPosition(position);

        internal void RequestItemsLayout()
        {
            if (_layoutPosted)
                return;
            _layoutPosted = true;
            Device.Post(LayoutNow);
        }

        /// <summary>Shows one item view per adapter position.</summary>
        internal void LayoutNow()
        {
            if (!_layoutPosted)
                return;
            _layoutPosted = false;
            ClearHolders();
            if (_adapter == null || _layoutManager == null)
                return;
            var count = _adapter.ItemCount;
            for (var position = 0; position < count; position++)
            {
                var type = _adapter.GetItemViewType(position);
                // A new holder is created for every position on each layout. Holders are never
                // reused from a pool and IsRecyclable is not consulted, unlike AndroidX.
                var holder = _adapter.OnCreateViewHolder(this, type);
                holder.ItemViewType = type;
                holder.Owner = this;
                _holders.Add(holder);
                holder.Position = position;
                _adapter.OnBindViewHolder(holder, position);
                if (holder.ItemView.Parent is ViewGroup old)
                    old.RemoveView(holder.ItemView);
                AddView(holder.ItemView);
                _adapter.OnViewAttachedToWindow(holder);
            }
            Device.Invalidate();
        }

        void ClearHolders()
        {
            foreach (var holder in _holders)
            {
                _adapter?.OnViewDetachedFromWindow(holder);
                _adapter?.OnViewRecycled(holder);
                holder.Position = NoPosition;
            }
            _holders.Clear();
            RemoveAllViews();
        }

        /// <summary>A changed item is bound again in its holder when its view type is unchanged.</summary>
        internal void ItemsChanged(int start, int count)
        {
            if (_layoutPosted || _adapter == null)
            {
                RequestItemsLayout();
                return;
            }
            for (var position = start; position < start + count; position++)
            {
                if (position >= _holders.Count || _adapter.GetItemViewType(position) != _holders[position].ItemViewType)
                {
                    RequestItemsLayout();
                    return;
                }
            }
            Device.Post(() =>
            {
                for (var position = start; position < start + count && position < _holders.Count; position++)
                    _adapter.OnBindViewHolder(_holders[position], position);
                Device.Invalidate();
            });
        }

        public abstract class Adapter : Java.Lang.Object
        {
            protected Adapter() { }

            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            internal List<RecyclerView> Observers { get; } = new List<RecyclerView>();

            public abstract int ItemCount { get; }

            public bool HasStableIds { get; set; }

            public virtual int GetItemViewType(int position) => 0;

            public virtual long GetItemId(int position) => NoPosition;

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual void OnViewRecycled(Java.Lang.Object holder) { }

            public virtual void OnViewAttachedToWindow(Java.Lang.Object holder) { }

            public virtual void OnViewDetachedFromWindow(Java.Lang.Object holder) { }

            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView) { }

            public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView) { }

            public void NotifyDataSetChanged() => Observers.ForEach(r => r.RequestItemsLayout());

            public void NotifyItemChanged(int position) => Observers.ForEach(r => r.ItemsChanged(position, 1));

            /// <summary>
            /// The payload is ignored, so the item is simply bound again.
            /// </summary>
            public void NotifyItemChanged(int position, Java.Lang.Object payload) => NotifyItemChanged(position);

            public void NotifyItemRangeChanged(int positionStart, int itemCount) => Observers.ForEach(r => r.ItemsChanged(positionStart, itemCount));

            /// <summary>
            /// Insertions, removals and moves all rebuild every holder, without AndroidX's partial
            /// updates.
            /// </summary>
            public void NotifyItemInserted(int position) => NotifyDataSetChanged();

            public void NotifyItemRangeInserted(int positionStart, int itemCount) => NotifyDataSetChanged();

            public void NotifyItemRemoved(int position) => NotifyDataSetChanged();

            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => NotifyDataSetChanged();

            public void NotifyItemMoved(int fromPosition, int toPosition) => NotifyDataSetChanged();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new Java.Lang.IllegalArgumentException("itemView may not be null");
            }

            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public View ItemView { get; }

            public int ItemViewType { get; internal set; }

            internal int Position { get; set; } = NoPosition;

            internal RecyclerView Owner { get; set; }

            public int AdapterPosition => Position;

            public int LayoutPosition => Position;

            public int BindingAdapterPosition => Position;

            public int AbsoluteAdapterPosition => Position;

            public long ItemId => Owner?.GetAdapter()?.GetItemId(Position) ?? NoPosition;

            public bool IsRecyclable { get; set; } = true;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            protected LayoutManager() { }

            protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            internal RecyclerView RecyclerView { get; set; }

            public int ItemCount => RecyclerView?.GetAdapter()?.ItemCount ?? 0;

            public int ChildCount => RecyclerView?.ChildCount ?? 0;

            public View GetChildAt(int index) => RecyclerView?.GetChildAt(index);

            public int GetPosition(View view) => RecyclerView?.GetChildAdapterPosition(view) ?? NoPosition;

            public View FindViewByPosition(int position) => RecyclerView?.FindViewHolderForAdapterPosition(position)?.ItemView;

            public virtual bool CanScrollHorizontally() => false;

            public virtual bool CanScrollVertically() => false;

            public virtual void ScrollToPosition(int position) => RecyclerView?.ScrollToPosition(position);

            public virtual bool RequestChildRectangleOnScreen(RecyclerView parent, View child, Rect rect, bool immediate) => false;

            public virtual bool RequestChildRectangleOnScreen(RecyclerView parent, View child, Rect rect, bool immediate, bool focusedChildVisible) => false;
        }

        public class State : Java.Lang.Object
        {
            public int ItemCount { get; internal set; }
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state) => outRect.SetEmpty();

            public virtual void OnDraw(Canvas c, RecyclerView parent, State state) { }
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }

            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
        }

        public abstract class ItemAnimator : Java.Lang.Object
        {
        }

        public abstract class OnFlingListener : Java.Lang.Object
        {
            public abstract bool OnFling(int velocityX, int velocityY);
        }
    }

    public class SimpleItemAnimator : RecyclerView.ItemAnimator
    {
        public bool SupportsChangeAnimations { get; set; } = true;
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Orientation = orientation;
            ReverseLayout = reverseLayout;
        }

        /// <summary>
        /// The attributes are ignored and the list is vertical. AndroidX reads orientation,
        /// reverseLayout and stackFromEnd from them.
        /// </summary>
        public LinearLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) { }

        protected LinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Orientation = Vertical; }

        public int Orientation { get; set; }

        public bool ReverseLayout { get; set; }

        public bool StackFromEnd { get; set; }

        public bool SmoothScrollbarEnabled { get; set; } = true;

        public override bool CanScrollHorizontally() => Orientation == Horizontal;

        public override bool CanScrollVertically() => Orientation == Vertical;

        /// <summary>All items are shown, so the first is the first fully visible.</summary>
        public int FindFirstCompletelyVisibleItemPosition() => ItemCount > 0 ? 0 : RecyclerView.NoPosition;

        public int FindFirstVisibleItemPosition() => FindFirstCompletelyVisibleItemPosition();

        public int FindLastVisibleItemPosition() => ItemCount - 1;

        public int FindLastCompletelyVisibleItemPosition() => ItemCount - 1;
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; }

        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout) { SpanCount = spanCount; }

        public int SpanCount { get; set; }

        public SpanSizeLookup GetSpanSizeLookup() => _lookup;

        /// <summary>
        /// Null until set, while AndroidX starts with a DefaultSpanSizeLookup. Neither SpanCount
        /// nor the lookup affects layout here.
        /// </summary>
        SpanSizeLookup _lookup;

        public void SetSpanSizeLookup(SpanSizeLookup spanSizeLookup) => _lookup = spanSizeLookup;

        public abstract class SpanSizeLookup : Java.Lang.Object
        {
            public abstract int GetSpanSize(int position);
        }
    }

    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public DividerItemDecoration(Context context, int orientation) { Orientation = orientation; }

        internal int Orientation { get; }

        public void SetDrawable(Android.Graphics.Drawables.Drawable drawable) { }
    }

    public abstract class SnapHelper : RecyclerView.OnFlingListener
    {
        RecyclerView _recyclerView;

        /// <summary>
        /// Only stores the list. AndroidX also installs the helper as fling and scroll listener and
        /// snaps at once.
        /// </summary>
        public void AttachToRecyclerView(RecyclerView recyclerView) => _recyclerView = recyclerView;

        /// <summary>The item in view to snap to: the first shown.</summary>
        public virtual View FindSnapView(RecyclerView.LayoutManager layoutManager) => layoutManager?.GetChildAt(0);

        public abstract int FindTargetSnapPosition(RecyclerView.LayoutManager layoutManager, int velocityX, int velocityY);

        public override bool OnFling(int velocityX, int velocityY)
        {
            var target = FindTargetSnapPosition(_recyclerView?.GetLayoutManager(), velocityX, velocityY);
            if (target == RecyclerView.NoPosition)
                return false;
            _recyclerView.SmoothScrollToPosition(target);
            return true;
        }
    }

    public class LinearSnapHelper : SnapHelper
    {
        public override int FindTargetSnapPosition(RecyclerView.LayoutManager layoutManager, int velocityX, int velocityY)
        {
            var view = FindSnapView(layoutManager);
            return view == null ? RecyclerView.NoPosition : layoutManager.GetPosition(view);
        }
    }

    public class PagerSnapHelper : LinearSnapHelper
    {
    }
}
