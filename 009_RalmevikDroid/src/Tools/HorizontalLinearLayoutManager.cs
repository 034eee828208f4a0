/*
 * Horizontal variant of KeyboardLinearLayoutManager that keeps its refusal to scroll to requested
 * child rectangles.
 */
using Android.Content;

namespace Ralmevik.Droid.Tools
{
    public class HorizontalLinearLayoutManager : KeyboardLinearLayoutManager
    {
        public HorizontalLinearLayoutManager(Context context) : base(context)
        {
            // Orientation is set after the base constructor runs, replacing the base manager's
            // default vertical layout.
            this.Setup();
        }

        private void Setup()
        {
            Orientation = AndroidX.RecyclerView.Widget.LinearLayoutManager.Horizontal;
            ReverseLayout = false;
            SmoothScrollbarEnabled = true;
        }

    }
}
