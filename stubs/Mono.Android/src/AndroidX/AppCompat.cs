// Stand-in for AndroidX.AppCompat: the AppCompat activity with its support action bar (up
// button shown on the screen text as "[<]", tapped as "up"), the toolbar, the action menu view
// (its items shown as buttons), SwitchCompat and the AppCompat alert dialog builder.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        ActionBar _actionBar;

        public AppCompatActivity() { }

        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The window's action bar; with a toolbar set as the action bar, the toolbar's.</summary>
        public ActionBar SupportActionBar => _actionBar ??= new ActionBar(null);

        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar) => _actionBar = new ActionBar(toolbar);

        internal override string DescribeActionBar() => _actionBar != null && _actionBar.ShowsUp ? "[<] (tap up)" : null;

        internal override bool NavigateUp()
        {
            if (_actionBar == null || !_actionBar.ShowsUp)
                return false;
            if (_actionBar.Toolbar?.NavigationListener != null)
                _actionBar.Toolbar.NavigationListener.OnClick(_actionBar.Toolbar);
            else
            {
                var home = new Menu().Add(0, Android.Resource.Id.Home, 0, "up");
                PerformOptionsItemSelected(home);
            }
            return true;
        }
    }

    public class ActionBar : Java.Lang.Object
    {
        internal ActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar) { Toolbar = toolbar; }

        internal AndroidX.AppCompat.Widget.Toolbar Toolbar { get; }

        internal bool ShowsUp { get; private set; }

        public string Title { get; set; }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
            ShowsUp = showHomeAsUp;
            Device.Invalidate();
        }

        /// <summary>
        /// In this stub, the title, logo, home-button and up-indicator settings below are ignored.
        /// In AndroidX they change what the action bar draws.
        /// </summary>
        public void SetDisplayShowTitleEnabled(bool showTitle) { }

        public void SetDisplayUseLogoEnabled(bool useLogo) { }

        public void SetHomeButtonEnabled(bool enabled) { }

        public void SetHomeAsUpIndicator(Drawable indicator) { }

        public void SetHomeAsUpIndicator(int resId) { }

        /// <summary>
        /// Show and Hide act only on a toolbar set through SetSupportActionBar, and do nothing
        /// without one. AppCompat would show or hide the window's own action bar.
        /// </summary>
        public void Show() => Toolbar?.Let(t => t.Visibility = ViewStates.Visible);

        public void Hide() => Toolbar?.Let(t => t.Visibility = ViewStates.Gone);
    }

    static class Ext
    {
        internal static void Let<T>(this T value, Action<T> action) where T : class
        {
            if (value != null)
                action(value);
        }
    }

    public class AlertDialog : Dialog
    {
        internal AlertDialog(Context context) : base(context) { }

        public class Builder : Java.Lang.Object
        {
            readonly Context _context;
            string _title;
            string _message;
            Android.Views.View _view;
            readonly List<(string Text, EventHandler<DialogClickEventArgs> Handler, int Which)> _buttons = new List<(string, EventHandler<DialogClickEventArgs>, int)>();
            bool _cancelable = true;

            public Builder(Context context) { _context = context; }

            /// <summary>
            /// The theme resource is ignored in this stub. AppCompat styles the dialog with it.
            /// </summary>
            public Builder(Context context, int themeResId) { _context = context; }

            public Builder SetTitle(string title) { _title = title; return this; }

            public Builder SetMessage(string message) { _message = message; return this; }

            public Builder SetView(Android.Views.View view) { _view = view; return this; }

            public Builder SetCancelable(bool cancelable) { _cancelable = cancelable; return this; }

            /// <summary>
            /// Each call here adds another button, so two positive calls give two buttons.
            /// AppCompat keeps one button per kind, and the later call replaces the earlier one.
            /// </summary>
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { _buttons.Add((text, handler, -1)); return this; }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { _buttons.Add((text, handler, -2)); return this; }

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { _buttons.Add((text, handler, -3)); return this; }

            /// <summary>The dialog: title, message, the given view, then its buttons (a tap runs the
            /// button's handler and closes the dialog).</summary>
            public AlertDialog Create()
            {
                var dialog = new AlertDialog(_context);
                dialog.SetTitle(_title);
                dialog.SetCancelable(_cancelable);
                var layout = new LinearLayout(_context) { Orientation = Orientation.Vertical };
                if (_message != null)
                    layout.AddView(new TextView(_context) { Text = _message });
                if (_view != null)
                    layout.AddView(_view);
                foreach (var (text, handler, which) in _buttons)
                {
                    var button = new Button(_context) { Text = text };
                    button.Click += (s, e) =>
                    {
                        handler?.Invoke(dialog, new DialogClickEventArgs(which));
                        dialog.Dismiss();
                    };
                    layout.AddView(button);
                }
                dialog.SetContentView(layout);
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal Android.Views.View.IOnClickListener NavigationListener { get; private set; }

        public string Title { get; set; }

        public void SetNavigationOnClickListener(Android.Views.View.IOnClickListener listener) => NavigationListener = listener;
    }

    /// <summary>A row of menu items shown as buttons; a tap on one goes to the item-click listener.</summary>
    public class ActionMenuView : LinearLayout
    {
        Menu _menu;
        IOnMenuItemClickListener _listener;

        public ActionMenuView(Context context) : base(context) { }
        public ActionMenuView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ActionMenuView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public IMenu Menu
        {
            get
            {
                if (_menu == null)
                {
                    _menu = new Menu();
                    _menu.Changed += Rebuild;
                }
                return _menu;
            }
        }

        public void SetOnMenuItemClickListener(IOnMenuItemClickListener listener) => _listener = listener;

        void Rebuild()
        {
            RemoveAllViews();
            foreach (var item in _menu.Items)
            {
                if (!item.IsVisible)
                    continue;
                var button = new Button(Context) { Text = item.TitleFormatted, Id = item.ItemId == 0 ? -1 : item.ItemId };
                var current = item;
                button.Click += (s, e) => _listener?.OnMenuItemClick(current);
                AddView(button);
            }
        }

        public interface IOnMenuItemClickListener : IJavaObject
        {
            bool OnMenuItemClick(IMenuItem item);
        }
    }

    public class SwitchCompat : CompoundButton
    {
        public SwitchCompat(Context context) : base(context) { }
        public SwitchCompat(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected SwitchCompat(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal override string Describe() => (Checked ? "(on) " : "(off) ") + (Text ?? "");
    }
}

namespace AndroidX.AppCompat.View.Menu
{
    // The namespace is imported by the app; nothing from it is called.
    internal static class Namespace { }
}
