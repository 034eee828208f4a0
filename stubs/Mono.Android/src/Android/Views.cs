// Stand-in for Android.Views: views hold their state (id, visibility, enabled, layout params,
// tag, children) and raise Click, Touch and FocusChange as a tap raises them; a tap is a touch
// down and up dispatched from the root down to the tapped view, so touch listeners and
// DispatchTouchEvent overrides see it first. Menus, the window, the layout inflater (views from
// the app's layout XML) and the input-method manager are here too.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum TextAlignment
    {
        Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4, ViewStart = 5, ViewEnd = 6
    }

    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        CenterVertical = 16,
        Top = 48,
        Bottom = 80,
        Center = 17,
        Start = 8388611,
        End = 8388613,
    }

    public enum LayerType
    {
        None = 0,
        Software = 1,
        Hardware = 2,
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0,
        StateHidden = 2,
        AdjustResize = 16,
        AdjustPan = 32,
    }

    public enum WindowFeatures
    {
        NoTitle = 1,
    }

    public enum Keycode
    {
        Back = 4,
        Enter = 66,
    }

    public class MotionEvent : Java.Lang.Object
    {
        internal MotionEvent(MotionEventActions action, IList<View> path)
        {
            Action = action;
            Path = path;
        }

        public MotionEventActions Action { get; }

        /// <summary>
        /// Always 0 in this stub, unlike Android, whose GetX and GetY give the touch position; a
        /// tap here follows Path, not coordinates.
        /// </summary>
        public float GetX() => 0;

        public float GetY() => 0;

        /// <summary>The views from the root to the tapped one, which the tap goes down through.</summary>
        internal IList<View> Path { get; }
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; }

        public Keycode KeyCode { get; }
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
    }

    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper() { }

        public ContextThemeWrapper(Context baseContext, int themeResId) : base(baseContext) { ThemeResId = themeResId; }

        protected ContextThemeWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        internal int ThemeResId { get; }
    }

    public class View : Java.Lang.Object
    {
        static int _nextGeneratedId = 0x00100000;
        readonly List<IOnClickListener> _clickListener = new List<IOnClickListener>(1);
        ViewStates _visibility = ViewStates.Visible;
        ViewGroup.LayoutParams _layoutParams;
        Dictionary<int, Java.Lang.Object> _keyedTags;
        ViewTreeObserver _observer;
        bool _enabled = true;
        bool _hasFocus;

        public View(Context context) { Context = context; }

        /// <summary>
        /// The attribute set and styles are ignored in this stub, while Android applies them to the
        /// new view.
        /// </summary>
        public View(Context context, IAttributeSet attrs) : this(context) { }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }

        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) { }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; internal set; }

        public virtual int Id { get; set; } = -1;

        public TextAlignment TextAlignment { get; set; }

        /// <summary>
        /// Ids here count up from 0x00100001 and never wrap, while Android's GenerateViewId starts
        /// at 1 and wraps before 0x00FFFFFF.
        /// </summary>
        public static int GenerateViewId() => ++_nextGeneratedId;

        /// <summary>The MvvmCross binding text of the layout element this view came from
        /// (MvxBind / local:MvxBind), read by the MvvmCross Android binding layer.</summary>
        public string MvxBind { get; set; }

        /// <summary>The XML attributes this view was inflated with (null for views made in code).</summary>
        public IAttributeSet LayoutAttributes { get; internal set; }

        public IViewParent Parent { get; internal set; }

        public View RootView
        {
            get
            {
                View view = this;
                while (view.Parent is View parent)
                    view = parent;
                return view;
            }
        }

        public virtual ViewStates Visibility
        {
            get => _visibility;
            // Hiding a focused view leaves its focus in place in this stub, while Android clears
            // focus when a view becomes invisible or gone.
            set
            {
                if (_visibility == value)
                    return;
                _visibility = value;
                Device.Invalidate();
            }
        }

        public bool IsShown
        {
            get
            {
                View view = this;
                while (view != null)
                {
                    if (view.Visibility != ViewStates.Visible)
                        return false;
                    view = view.Parent as View;
                }
                return IsAttachedToWindow;
            }
        }

        public virtual bool Enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                Device.Invalidate();
            }
        }

        public virtual bool Selected { get; set; }

        public bool Clickable { get; set; }

        /// <summary>
        /// Starts true here for every view, while a plain Android View is not focusable until it is
        /// set so.
        /// </summary>
        public bool Focusable { get; set; } = true;

        public bool FocusableInTouchMode { get; set; }

        public bool HasFocus => _hasFocus;

        public bool IsFocused => _hasFocus;

        public Java.Lang.Object Tag { get; set; }

        public Java.Lang.Object GetTag(int key) => _keyedTags != null && _keyedTags.TryGetValue(key, out var tag) ? tag : null;

        public void SetTag(int key, Java.Lang.Object tag) => (_keyedTags ??= new Dictionary<int, Java.Lang.Object>())[key] = tag;

        public string ContentDescription { get; set; }

        public float Alpha { get; set; } = 1;

        public float Rotation { get; set; }

        public float TranslationX { get; set; }

        public float TranslationY { get; set; }

        public Drawable Background { get; set; }

        public ViewGroup.LayoutParams LayoutParameters
        {
            get => _layoutParams;
            set
            {
                _layoutParams = value;
                RequestLayout();
            }
        }

        /// <summary>
        /// Left and Top are always 0 here, while Android gives the position in the parent after
        /// layout.
        /// </summary>
        public int Left => 0;

        public int Top => 0;

        public int Right => Left + Width;

        public int Bottom => Top + Height;

        /// <summary>Sizes come from the layout params: match-parent spans the 1080-pixel screen
        /// width, wrap-content rows are 100 pixels high.</summary>
        public int Width => _layoutParams != null && _layoutParams.Width > 0 ? _layoutParams.Width : 1080;

        /// <summary>
        /// Android gives 0 before the first layout and measured sizes after it; here the size comes
        /// straight from the layout params.
        /// </summary>
        public int Height => _layoutParams != null && _layoutParams.Height >= 0 ? _layoutParams.Height : 100;

        public int MeasuredWidth => Width;

        public int MeasuredHeight => Height;

        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public bool IsAttachedToWindow { get; private set; }

        public IBinder WindowToken => IsAttachedToWindow ? WindowTokenBinder.Instance : null;

        public ViewTreeObserver ViewTreeObserver => _observer ??= new ViewTreeObserver();

        internal int SizeWidth { get; private set; }

        public event EventHandler Click;

        public event EventHandler<LongClickEventArgs> LongClick;

        public event EventHandler<TouchEventArgs> Touch;

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        IOnTouchListener _touchListener;

        public IOnFocusChangeListener OnFocusChangeListener { get; set; }

        public void SetOnClickListener(IOnClickListener listener)
        {
            _clickListener.Clear();
            if (listener != null)
                _clickListener.Add(listener);
            Clickable = true;
        }

        public void SetOnTouchListener(IOnTouchListener listener) => _touchListener = listener;

        internal bool HasClickHandler => Click != null || _clickListener.Count > 0;

        public virtual bool PerformClick()
        {
            // This stub returns false and fires nothing on a disabled view, while Android's
            // PerformClick calls the listener whatever the enabled state.
            if (!Enabled)
                return false;
            var handled = false;
            foreach (var listener in _clickListener.ToArray())
            {
                listener.OnClick(this);
                handled = true;
            }
            if (Click != null)
            {
                Click(this, EventArgs.Empty);
                handled = true;
            }
            Device.Invalidate();
            return handled;
        }

        public bool PerformLongClick()
        {
            var args = new LongClickEventArgs(true);
            LongClick?.Invoke(this, args);
            return LongClick != null && args.Handled;
        }

        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (_touchListener != null && Enabled && _touchListener.OnTouch(this, e))
                return true;
            if (Touch != null)
            {
                var args = new TouchEventArgs(true, e);
                Touch(this, args);
                if (args.Handled)
                    return true;
            }
            return OnTouchEvent(e);
        }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (!IsClickable)
                return false;
            if (e.Action == MotionEventActions.Up && Enabled)
            {
                // Android skips the click when the tap only moved focus here, so a first tap on an
                // unfocused field does not click; this stub focuses and clicks on the same Up,
                // with no Down needed first.
                if (FocusableInTouchMode)
                    RequestFocus();
                PerformClick();
            }
            return true;
        }

        /// <summary>Whether a tap on this view stops here rather than going to its parent.</summary>
        internal virtual bool IsClickable => Clickable || HasClickHandler || FocusableInTouchMode;

        public virtual bool RequestFocus()
        {
            if (!Focusable || !Enabled)
                return false;
            Device.MoveFocus(this);
            return true;
        }

        public virtual void ClearFocus()
        {
            if (_hasFocus)
                Device.MoveFocus(null);
        }

        internal void SetFocused(bool focused)
        {
            if (_hasFocus == focused)
                return;
            _hasFocus = focused;
            OnFocusChangeListener?.OnFocusChange(this, focused);
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true, focused));
        }

        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        public View FindViewById(int id) => id == -1 ? null : FindViewTraversal(id);

        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        public View FindViewWithTag(Java.Lang.Object tag) => Walk().FirstOrDefault(v => Equals(v.Tag, tag));

        internal virtual IEnumerable<View> Walk()
        {
            yield return this;
        }

        public bool Post(Action action)
        {
            Device.Post(action);
            return true;
        }

        public bool Post(Java.Lang.IRunnable action)
        {
            Device.Post(action.Run);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            Device.PostDelayed(action, delayMillis);
            return true;
        }

        public void Invalidate() => Device.Invalidate();

        public void RequestLayout() => Device.Invalidate();

        /// <summary>
        /// Does nothing here, while Android sets the matching view flag.
        /// </summary>
        public void SetWillNotDraw(bool willNotDraw) { }

        /// <summary>
        /// Does nothing here, while Android switches the view's layer type.
        /// </summary>
        public void SetLayerType(LayerType layerType, Paint paint) { }

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        public void SetBackgroundResource(int resid) => Background = resid == 0 ? null : Drawable.FromResource(resid);

        public void SetBackgroundDrawable(Drawable drawable) => Background = drawable;

        protected virtual void OnDraw(Canvas canvas) { }

        /// <summary>
        /// Only OnDraw runs here, while Android's Draw also draws the background and the children.
        /// </summary>
        public virtual void Draw(Canvas canvas) => OnDraw(canvas);

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }

        protected virtual void OnAttachedToWindow() { }

        protected virtual void OnDetachedFromWindow() { }

        protected virtual void OnFinishInflate() { }

        internal void FinishInflate() => OnFinishInflate();

        internal virtual void DispatchAttached()
        {
            if (IsAttachedToWindow)
                return;
            IsAttachedToWindow = true;
            OnAttachedToWindow();
            if (SizeWidth == 0)
            {
                SizeWidth = Width;
                OnSizeChanged(Width, Height, 0, 0);
            }
            _observer?.DispatchGlobalLayout();
        }

        internal virtual void DispatchDetached()
        {
            if (!IsAttachedToWindow)
                return;
            if (_hasFocus)
                Device.MoveFocus(null);
            IsAttachedToWindow = false;
            OnDetachedFromWindow();
        }

        /// <summary>One line of the screen text for this view (without children).</summary>
        internal virtual string Describe() => null;

        public override string ToString() => GetType().Name + (Id != -1 ? "#" + (ResourceTable.NameOf(Id) ?? Id.ToString()) : "");

        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public interface IOnFocusChangeListener : IJavaObject
        {
            void OnFocusChange(View v, bool hasFocus);
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool handled, bool hasFocus)
            {
                Handled = handled;
                HasFocus = hasFocus;
            }

            public bool Handled { get; set; }
            public bool HasFocus { get; }
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }
    }

    public interface IBinder : IJavaObject { }

    sealed class WindowTokenBinder : Java.Lang.Object, IBinder
    {
        internal static readonly WindowTokenBinder Instance = new WindowTokenBinder();
    }

    public interface IViewParent : IJavaObject { }

    public abstract class ViewGroup : View, IViewParent
    {
        readonly List<View> _children = new List<View>();

        protected ViewGroup(Context context) : base(context) { }

        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ChildCount => _children.Count;

        /// <summary>Whether the screen text shows the children as list items.</summary>
        internal virtual bool IsList => false;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public int IndexOfChild(View child) => _children.IndexOf(child);

        internal IReadOnlyList<View> Children => _children;

        public void AddView(View child) => AddView(child, -1, null);

        public void AddView(View child, int index) => AddView(child, index, null);

        public void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);

        public void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));

        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child.Parent != null)
                throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            if (@params != null)
                child.LayoutParameters = @params;
            else if (child.LayoutParameters == null)
                child.LayoutParameters = GenerateDefaultLayoutParams();
            // An index past the end appends in this stub, while Android throws
            // IndexOutOfBoundsException.
            if (index < 0 || index > _children.Count)
                _children.Add(child);
            else
                _children.Insert(index, child);
            child.Parent = this;
            if (IsAttachedToWindow)
                child.DispatchAttached();
            Device.Invalidate();
        }

        public virtual void RemoveView(View view)
        {
            if (!_children.Remove(view))
                return;
            view.DispatchDetached();
            view.Parent = null;
            Device.Invalidate();
        }

        public void RemoveViewAt(int index) => RemoveView(GetChildAt(index));

        public virtual void RemoveAllViews()
        {
            foreach (var child in _children.ToArray())
                RemoveView(child);
        }

        /// <summary>
        /// Android's ViewGroup defaults to wrap-content in both directions; this stub gives
        /// match-parent width and wrap-content height, with margins.
        /// </summary>
        internal virtual LayoutParams GenerateDefaultLayoutParams() => new MarginLayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);

        internal override View FindViewTraversal(int id)
        {
            if (Id == id)
                return this;
            foreach (var child in _children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null)
                    return found;
            }
            return null;
        }

        internal override IEnumerable<View> Walk()
        {
            yield return this;
            foreach (var child in _children.ToArray())
                foreach (var v in child.Walk())
                    yield return v;
        }

        public override bool DispatchTouchEvent(MotionEvent e)
        {
            var index = e.Path?.IndexOf(this) ?? -1;
            if (index >= 0 && index + 1 < e.Path.Count && e.Path[index + 1].DispatchTouchEvent(e))
                return true;
            return base.DispatchTouchEvent(e);
        }

        internal override void DispatchAttached()
        {
            base.DispatchAttached();
            foreach (var child in _children.ToArray())
                child.DispatchAttached();
        }

        internal override void DispatchDetached()
        {
            foreach (var child in _children.ToArray())
                child.DispatchDetached();
            base.DispatchDetached();
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(LayoutParams source) : this(source.Width, source.Height) { }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }

            public MarginLayoutParams(LayoutParams source) : base(source) { }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }

    public class ViewTreeObserver : Java.Lang.Object
    {
        readonly List<IOnGlobalLayoutListener> _listeners = new List<IOnGlobalLayoutListener>();

        public event EventHandler GlobalLayout;

        public bool IsAlive => true;

        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener)
        {
            _listeners.Add(listener);
            // The listener fires on the next loop turn even with no layout change, while Android
            // waits for a layout pass.
            DispatchGlobalLayout();
        }

        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener listener) => _listeners.Remove(listener);

        public void RemoveGlobalOnLayoutListener(IOnGlobalLayoutListener listener) => _listeners.Remove(listener);

        /// <summary>A layout pass follows on the main loop, as after a frame.</summary>
        internal void DispatchGlobalLayout()
        {
            Device.Post(() =>
            {
                GlobalLayout?.Invoke(this, EventArgs.Empty);
                foreach (var l in _listeners.ToArray())
                    l.OnGlobalLayout();
            });
        }

        public interface IOnGlobalLayoutListener : IJavaObject
        {
            void OnGlobalLayout();
        }
    }

    public interface IMenu : IJavaObject
    {
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem FindItem(int id);
        IMenuItem Add(string title);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        void Clear();
        bool HasVisibleItems { get; }
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        string TitleFormatted { get; }
        Drawable Icon { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetTitle(Java.Lang.ICharSequence title);
        IMenuItem SetIcon(Drawable icon);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetShowAsAction(ShowAsAction actionEnum);
    }

    [Flags]
    public enum ShowAsAction
    {
        Never = 0,
        IfRoom = 1,
        Always = 2,
    }

    /// <summary>A menu as the device keeps it: items with id, title, icon and visibility.</summary>
    internal sealed class Menu : Java.Lang.Object, IMenu
    {
        readonly List<MenuItem> _items = new List<MenuItem>();

        internal IReadOnlyList<MenuItem> Items => _items;

        /// <summary>Raised when items are added, removed or changed (an action menu view shows them).</summary>
        internal event Action Changed;

        internal void RaiseChanged()
        {
            Device.Invalidate();
            Changed?.Invoke();
        }

        public int Size() => _items.Count;

        public IMenuItem GetItem(int index) => _items[index];

        public IMenuItem FindItem(int id) => _items.FirstOrDefault(i => i.ItemId == id);

        public IMenuItem Add(string title) => Add(0, 0, 0, title);

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            // Group id and order are ignored, so items stay in the order added, while Android
            // sorts them by order.
            var item = new MenuItem(this, itemId, title);
            _items.Add(item);
            RaiseChanged();
            return item;
        }

        public void Clear()
        {
            _items.Clear();
            RaiseChanged();
        }

        public bool HasVisibleItems => _items.Any(i => i.IsVisible);
    }

    internal sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        readonly Menu _menu;

        internal MenuItem(Menu menu, int id, string title)
        {
            _menu = menu;
            ItemId = id;
            TitleFormatted = title;
        }

        public int ItemId { get; }
        public string TitleFormatted { get; private set; }
        public Drawable Icon { get; private set; }
        public bool IsVisible { get; private set; } = true;
        public bool IsEnabled { get; private set; } = true;

        public IMenuItem SetTitle(string title) { TitleFormatted = title; _menu.RaiseChanged(); return this; }
        public IMenuItem SetTitle(Java.Lang.ICharSequence title) => SetTitle(title?.ToString());
        public IMenuItem SetIcon(Drawable icon) { Icon = icon; return this; }
        public IMenuItem SetIcon(int iconRes) { Icon = iconRes == 0 ? null : Drawable.FromResource(iconRes); return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; _menu.RaiseChanged(); return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        /// <summary>
        /// Ignored here, while Android uses the value to decide whether the item shows in the
        /// action bar.
        /// </summary>
        public IMenuItem SetShowAsAction(ShowAsAction actionEnum) => this;
    }

    /// <summary>Reads the app's menu XML (menu/<name>.xml in the app assembly) into a menu.</summary>
    public class MenuInflater : Java.Lang.Object
    {
        internal MenuInflater() { }

        public void Inflate(int menuRes, IMenu menu)
        {
            XNamespace android = XmlAttributeSet.AndroidNs;
            // Reads only id, title, icon and visible; Android also reads groups, submenus and
            // other item attributes.
            foreach (var item in ResourceTable.ReadXml("menu", menuRes).Descendants("item"))
            {
                var id = LayoutInflater.ParseId((string)item.Attribute(android + "id"));
                var added = menu.Add(0, id, 0, (string)item.Attribute(android + "title"));
                var icon = (string)item.Attribute(android + "icon");
                if (icon != null && icon.StartsWith("@drawable/", StringComparison.Ordinal))
                    added.SetIcon(ResourceTable.GetIdentifier(icon.Substring("@drawable/".Length), "drawable"));
                if ((string)item.Attribute(android + "visible") == "false")
                    added.SetVisible(false);
            }
        }
    }

    /// <summary>Builds views from the app's layout XML (layout/<name>.xml in the app assembly).
    /// Framework short names are Android.Widget / Android.Views classes; dotted names are found
    /// by [Register] name or full class name. Of the attributes it reads id, text, hint,
    /// visibility, orientation, checked and MvxBind.</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        LayoutInflater(Context context) { Context = context; }

        public Context Context { get; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public static LayoutInflater FromContext(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var xml = ResourceTable.ReadXml("layout", resource).Root;
            if (xml.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                    throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                foreach (var child in xml.Elements())
                    InflateInto(child, root);
                return root;
            }
            var view = Create(xml, root);
            InflateChildren(xml, view);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        void InflateChildren(XElement element, View parent)
        {
            foreach (var child in element.Elements())
                InflateInto(child, parent as ViewGroup ?? throw new InflateException($"{parent.GetType().Name} cannot hold child views"));
            parent.FinishInflate();
        }

        void InflateInto(XElement element, ViewGroup parent)
        {
            if (element.Name.LocalName == "include")
            {
                var layout = (string)element.Attribute("layout");
                var id = ResourceTable.GetIdentifier(layout?.Substring(layout.IndexOf('/') + 1), "layout");
                var included = Inflate(id, parent, false);
                var includeId = (string)element.Attribute(XName.Get("id", XmlAttributeSet.AndroidNs));
                if (includeId != null)
                    included.Id = ParseId(includeId);
                parent.AddView(included);
                return;
            }
            if (element.Name.LocalName == "requestFocus")
                return;
            var view = Create(element, parent);
            parent.AddView(view);
            InflateChildren(element, view);
        }

        View Create(XElement element, ViewGroup parent)
        {
            var name = element.Name.LocalName == "view" ? (string)element.Attribute("class") : element.Name.LocalName;
            var attrs = new XmlAttributeSet(element);
            var type = FindViewClass(name);
            View view;
            if (type == null)
            {
                // A class the device does not have (a library's own view) stands as a plain frame.
                view = new Android.Widget.FrameLayout(Context);
            }
            else
            {
                var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
                view = ctor != null
                    ? (View)ctor.Invoke(new object[] { Context, attrs })
                    : (View)Activator.CreateInstance(type, Context);
            }
            view.Context ??= Context;
            view.LayoutAttributes = attrs;
            Apply(view, element, parent);
            return view;
        }

        static Type FindViewClass(string name)
        {
            if (!name.Contains('.'))
            {
                var framework = typeof(View).Assembly;
                return framework.GetType("Android.Widget." + name) ?? framework.GetType("Android.Views." + name)
                    ?? framework.GetType("Android.Webkit." + name);
            }
            var type = ResourceTable.FindClass(name);
            return type != null && typeof(View).IsAssignableFrom(type) ? type : null;
        }

        static void Apply(View view, XElement element, ViewGroup parent)
        {
            var android = XNamespace.Get(XmlAttributeSet.AndroidNs);
            var id = (string)element.Attribute(android + "id");
            if (id != null)
                view.Id = ParseId(id);
            var width = Dimension((string)element.Attribute(android + "layout_width"));
            var height = Dimension((string)element.Attribute(android + "layout_height"));
            view.LayoutParameters = parent?.GenerateDefaultLayoutParams() ?? new ViewGroup.MarginLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            view.LayoutParameters.Width = width ?? view.LayoutParameters.Width;
            view.LayoutParameters.Height = height ?? view.LayoutParameters.Height;
            switch ((string)element.Attribute(android + "visibility"))
            {
                case "gone": view.Visibility = ViewStates.Gone; break;
                case "invisible": view.Visibility = ViewStates.Invisible; break;
            }
            if (view is Android.Widget.TextView text)
            {
                var value = (string)element.Attribute(android + "text");
                if (value != null)
                    text.Text = value;
                var hint = (string)element.Attribute(android + "hint");
                if (hint != null)
                    text.Hint = hint;
                // The keyboard's action key: "actionSearch" (flags after "|" change only its look).
                var ime = ((string)element.Attribute(android + "imeOptions"))?.Split('|').FirstOrDefault(o => o.StartsWith("action", StringComparison.Ordinal));
                if (ime != null && Enum.TryParse<Android.Views.InputMethods.ImeAction>(ime.Substring("action".Length), out var action))
                    text.ImeOptions = action;
            }
            if (view is Android.Widget.CompoundButton compound && (string)element.Attribute(android + "checked") == "true")
                compound.Checked = true;
            if (view is Android.Widget.LinearLayout linear && (string)element.Attribute(android + "orientation") == "horizontal")
                linear.Orientation = Android.Widget.Orientation.Horizontal;
            var bind = element.Attributes().FirstOrDefault(a => a.Name.LocalName == "MvxBind");
            if (bind != null)
                view.MvxBind = bind.Value;
        }

        static int? Dimension(string value)
        {
            switch (value)
            {
                case null: return null;
                case "match_parent":
                case "fill_parent": return ViewGroup.LayoutParams.MatchParent;
                case "wrap_content": return ViewGroup.LayoutParams.WrapContent;
            }
            var digits = new string(value.TakeWhile(char.IsDigit).ToArray());
            // Any number is doubled whatever its unit, px included; Android scales dp and sp by
            // display density and leaves px as is.
            return int.TryParse(digits, out var n) ? n * 2 : (int?)null;
        }

        internal static int ParseId(string value)
        {
            if (string.IsNullOrEmpty(value))
                return -1;
            var name = value.Substring(value.IndexOf('/') + 1);
            if (value.StartsWith("@android:", StringComparison.Ordinal))
                return Android.Resource.GetIdentifier(name, "id");
            var id = ResourceTable.GetIdentifier(name, "id");
            return id == 0 ? -1 : id;
        }
    }

    public class InflateException : Android.Util.AndroidRuntimeException
    {
        public InflateException(string message) : base(message) { }
    }

    public class Window : Java.Lang.Object
    {
        readonly Context _context;
        View _decor;

        internal Window(Context context) { _context = context; }

        public View DecorView => _decor ??= new Android.Widget.FrameLayout(_context) { Id = Android.Resource.Id.Content };

        internal Android.Widget.FrameLayout ContentParent => (Android.Widget.FrameLayout)DecorView;

        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();

        public SoftInput SoftInputMode { get; private set; }

        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;

        public void SetBackgroundDrawableResource(int resId) => DecorView.SetBackgroundResource(resId);

        public void SetBackgroundDrawable(Drawable drawable) => DecorView.Background = drawable;

        /// <summary>
        /// SetLayout, AddFlags and ClearFlags do nothing here, while Android changes the window's
        /// size and flags.
        /// </summary>
        public void SetLayout(int width, int height) { }

        public void AddFlags(WindowManagerFlags flags) { }

        public void ClearFlags(WindowManagerFlags flags) { }

        public View CurrentFocus => Device.FocusedView;
    }

    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 128,
        Fullscreen = 1024,
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }

        public float ScreenBrightness { get; set; } = -1f;

        public int WindowAnimations { get; set; }

        public int CopyFrom(WindowManagerLayoutParams o)
        {
            Width = o.Width;
            Height = o.Height;
            ScreenBrightness = o.ScreenBrightness;
            WindowAnimations = o.WindowAnimations;
            // Always 0 here, while Android returns a mask of the fields that changed.
            return 0;
        }
    }

    public interface ISurfaceHolder : IJavaObject
    {
        void AddCallback(ISurfaceHolderCallback callback);
        void RemoveCallback(ISurfaceHolderCallback callback);
    }

    public interface ISurfaceHolderCallback : IJavaObject
    {
        void SurfaceChanged(ISurfaceHolder holder, Android.Graphics.Format format, int width, int height);
        void SurfaceCreated(ISurfaceHolder holder);
        void SurfaceDestroyed(ISurfaceHolder holder);
    }
}

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
    }

    public static class AnimationUtils
    {
        /// <summary>
        /// The resource id is ignored and an empty animation comes back, while Android loads the
        /// animation it names.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id) => new Animation();
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
    }

    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2,
    }

    [Flags]
    public enum ImeAction
    {
        Unspecified = 0,
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6,
        ImeNull = 0,
    }

    /// <summary>The soft keyboard: the device types through standard input, so showing and hiding
    /// only record whether it is up.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        public bool IsActive => Device.FocusedView is Android.Widget.EditText;

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => windowToken != null;

        public bool HideSoftInputFromWindow(IBinder windowToken, int flags) => windowToken != null;

        /// <summary>
        /// Requests focus for the view in this stub, while Android's ShowSoftInput leaves focus
        /// alone and needs the view already focused.
        /// </summary>
        public bool ShowSoftInput(View view, ShowFlags flags) => view != null && view.RequestFocus();

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) { }
    }
}
