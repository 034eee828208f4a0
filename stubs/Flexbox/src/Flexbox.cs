// Stand-in for the Flexbox layout manager binding (Com.Google.Android.Flexbox), written from the
// Android app's callers: a recycler view layout manager that lays items out in wrapping rows
// (FlexDirection.Row) or columns. On the text device items are listed in order.
using Android.Content;
using AndroidX.RecyclerView.Widget;

namespace Com.Google.Android.Flexbox
{
    public static class FlexDirection
    {
        public const int Row = 0;
        public const int RowReverse = 1;
        public const int Column = 2;
        public const int ColumnReverse = 3;
    }

    public static class FlexWrap
    {
        public const int Nowrap = 0;
        public const int Wrap = 1;
        public const int WrapReverse = 2;
    }

    public class FlexboxLayoutManager : RecyclerView.LayoutManager
    {
        public FlexboxLayoutManager(Context context)
            : this(context, Flexbox.FlexDirection.Row)
        {
        }

        public FlexboxLayoutManager(Context context, int flexDirection)
            : this(context, flexDirection, Flexbox.FlexWrap.Wrap)
        {
        }

        public FlexboxLayoutManager(Context context, int flexDirection, int flexWrap)
        {
            FlexDirection = flexDirection;
            FlexWrap = flexWrap;
        }

        public int FlexDirection { get; set; }

        public int FlexWrap { get; set; }

        public override bool CanScrollHorizontally() => FlexDirection == Flexbox.FlexDirection.Column || FlexDirection == Flexbox.FlexDirection.ColumnReverse;

        public override bool CanScrollVertically() => !CanScrollHorizontally();
    }
}
