/*
 * LinearLayoutManager that ignores child requests to be scrolled into view. When the soft keyboard
 * opens or a child gains focus, the list therefore keeps its scroll position.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Ralmevik.Droid.Tools
{
    public class KeyboardLinearLayoutManager : LinearLayoutManager
    {
        public KeyboardLinearLayoutManager(Context c) : base(c) { }
        /// <summary>
        /// Returning false in both overloads skips the base scrolling and reports that nothing
        /// moved.
        /// </summary>
        public override bool RequestChildRectangleOnScreen(AndroidX.RecyclerView.Widget.RecyclerView parent, View child, Rect rect, bool immediate) => false;
        public override bool RequestChildRectangleOnScreen(AndroidX.RecyclerView.Widget.RecyclerView parent, View child, Rect rect, bool immediate, bool focusedChildVisible) => false;
    }
}
