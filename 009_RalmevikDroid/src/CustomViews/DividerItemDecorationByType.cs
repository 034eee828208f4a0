/*
 * Draws a one-pixel light gray line under each RecyclerView item whose adapter view type is not in
 * a given list, and reserves one pixel of bottom space for that line. GetItemOffsets and OnDraw
 * apply the same type test, so the reserved gap and the drawn line stay in step, and items of
 * listed types get neither.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using AndroidX.RecyclerView.Widget;
using Ralmevik.Core.Tools.Constants;
using MvvmCross.Plugin.Color.Platforms.Android;

namespace Ralmevik.Droid.CustomViews
{
    public class DividerItemDecorationByType : DividerItemDecoration
    {
        /// <summary>
        /// View types that are skipped: items with these types get no bottom offset and no line.
        /// </summary>
        private readonly List<int> _viewsWithDecoration;
        private readonly Paint _paint;

        public DividerItemDecorationByType(Context context, int orientation, List<int> viewsWithDecoration) : base(context, orientation)
        {
            _viewsWithDecoration = viewsWithDecoration;
            // Fill paint built once here and reused on every draw pass.
            _paint = new Paint();
            _paint.SetStyle(Paint.Style.Fill);
            _paint.Color = Colors.LightGrayBorderColor.ToNativeColor();
        }

        public override void GetItemOffsets(Rect outRect, Android.Views.View view, RecyclerView parent, RecyclerView.State state)
        {
            var position = parent.GetChildAdapterPosition(view);
            var viewType = parent.GetAdapter().GetItemViewType(position);

            if (!_viewsWithDecoration.Contains(viewType))
            {
                // The one pixel at the bottom leaves room for the line that OnDraw paints starting
                // at view.Bottom.
                outRect.Set(0, 0, 0, 1);
                return;
            }

            outRect.SetEmpty();
        }

        public override void OnDraw(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            for (var i = 0; i < parent.ChildCount; i++)
            {
                var view = parent.GetChildAt(i);
                var position = parent.GetChildAdapterPosition(view);
                // Children that are being removed or are not yet bound report a negative position,
                // which cannot be passed to GetItemViewType.
                if (position < 0)
                {
                    continue;
                }

                var viewType = parent.GetAdapter().GetItemViewType(position);

                if (_viewsWithDecoration.Contains(viewType))
                {
                    continue;
                }

                // Because base.OnDraw is not called, only this rectangle is painted. For example,
                // a child spanning Left 0 to Right 720 with Bottom 200 gets a rectangle from y 200
                // to 201.
                c.DrawRect(view.Left, view.Bottom, view.Right, view.Bottom + 1, _paint);
            }
        }
    }
}
