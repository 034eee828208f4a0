// Stand-in for Google.Android.Material (tabs). A tab layout
// shows its tabs in a row, the selected one marked with '*'; a tap on a tab selects it and
// tells the tab-selected listeners (unselected, selected or reselected), as the platform does.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Google.Android.Material.Tabs
{
    [Register("com/google/android/material/tabs/TabLayout")]
    public class TabLayout : LinearLayout
    {
        readonly List<Tab> _tabs = new List<Tab>();
        readonly List<IOnTabSelectedListener> _listeners = new List<IOnTabSelectedListener>();
        Tab _selected;

        public TabLayout(Context context) : base(context) { }
        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected TabLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int TabCount => _tabs.Count;

        public int SelectedTabPosition => _selected == null ? -1 : _tabs.IndexOf(_selected);

        public Tab NewTab() => new Tab(this);

        public void AddTab(Tab tab) => AddTab(tab, _tabs.Count == 0);

        /// <summary>
        /// This stub never checks which layout made the tab; Material's TabLayout throws an
        /// IllegalArgumentException when a tab created by a different TabLayout is added.
        /// </summary>
        public void AddTab(Tab tab, bool setSelected)
        {
            _tabs.Add(tab);
            AddView(tab.View);
            if (setSelected)
                SelectTab(tab);
        }

        public Tab GetTabAt(int index) => index >= 0 && index < _tabs.Count ? _tabs[index] : null;

        public void AddOnTabSelectedListener(IOnTabSelectedListener listener) => _listeners.Add(listener);

        public void RemoveOnTabSelectedListener(IOnTabSelectedListener listener) => _listeners.Remove(listener);

        public void SelectTab(Tab tab)
        {
            var previous = _selected;
            if (previous == tab)
            {
                if (tab != null)
                    foreach (var l in _listeners.ToArray())
                        l.OnTabReselected(tab);
                return;
            }
            _selected = tab;
            Device.Invalidate();
            if (previous != null)
                foreach (var l in _listeners.ToArray())
                    l.OnTabUnselected(previous);
            if (tab != null)
                foreach (var l in _listeners.ToArray())
                    l.OnTabSelected(tab);
        }

        public interface IOnTabSelectedListener : IJavaObject
        {
            void OnTabReselected(Tab tab);
            void OnTabSelected(Tab tab);
            void OnTabUnselected(Tab tab);
        }

        public class Tab : Java.Lang.Object
        {
            readonly TabLayout _parent;

            internal Tab(TabLayout parent)
            {
                _parent = parent;
                View = new TabView(parent.Context, this);
            }

            internal TabView View { get; }

            public string Text { get; private set; }

            public Java.Lang.Object Tag { get; private set; }

            public View CustomView { get; private set; }

            public int Position => _parent._tabs.IndexOf(this);

            public bool IsSelected => _parent._selected == this;

            public Tab SetText(string text)
            {
                Text = text;
                View.Refresh();
                return this;
            }

            public Tab SetTag(Java.Lang.Object tag)
            {
                Tag = tag;
                return this;
            }

            public Tab SetCustomView(View view)
            {
                CustomView = view;
                View.Refresh();
                return this;
            }

            /// <summary>
            /// This stub ignores the description and returns the tab unchanged. Material's Tab
            /// stores the description and sets it as the content description of its tab view.
            /// </summary>
            public Tab SetContentDescription(string description) => this;

            public void Select() => _parent.SelectTab(this);
        }

        internal sealed class TabView : LinearLayout
        {
            readonly Tab _tab;
            readonly TextView _label;

            internal TabView(Context context, Tab tab) : base(context)
            {
                _tab = tab;
                _label = new TextView(context);
                AddView(_label);
                Click += (s, e) => _tab.Select();
            }

            internal void Refresh()
            {
                RemoveAllViews();
                if (_tab.CustomView != null)
                {
                    if (_tab.CustomView.Parent is ViewGroup old)
                        old.RemoveView(_tab.CustomView);
                    AddView(_tab.CustomView);
                }
                else
                {
                    _label.Text = _tab.Text;
                    AddView(_label);
                }
            }

            internal override string Describe() => _tab.IsSelected ? "tab *" : "tab";
        }
    }
}

namespace Google.Android.Material.FloatingActionButton
{
    // The namespace is imported by the app; nothing from it is called.
    internal static class Namespace { }
}

namespace Google.Android.Material.BottomSheet
{
    // The namespace is imported by the app; nothing from it is called.
    internal static class Namespace { }
}
