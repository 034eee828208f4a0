/*
 * Makes the first item of a RecyclerView grid take two spans while every other item takes one.
 */
using AndroidX.RecyclerView.Widget;

namespace Ralmevik.Droid.Tools.Helpers
{
    public class GridLayoutSpanSize : GridLayoutManager.SpanSizeLookup
    {
        public override int GetSpanSize(int position)
        {
            return position == 0 ? 2 : 1;
        }
    }
}
