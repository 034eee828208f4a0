/*
 * A linear layout manager fixed to vertical, non-reversed layout with smooth scrollbars. Every
 * constructor path applies the same settings, whichever base constructor ran.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using AndroidX.RecyclerView.Widget;

namespace Ralmevik.Droid
{
    public class VerticalLinearLayoutManager : LinearLayoutManager
    {
        public VerticalLinearLayoutManager(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
            Setup();
        }
        
        public VerticalLinearLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Setup();
        }

        public VerticalLinearLayoutManager(Context context) : base(context, Vertical, false)
        {
            Setup();
        }

        /// <summary>
        /// Runs last in each constructor, so any orientation or reverse-layout value that the
        /// attribute-based base constructor read from XML is replaced here.
        /// </summary>
        private void Setup()
        {
            Orientation = Vertical;
            ReverseLayout = false;
            SmoothScrollbarEnabled = true;
        }
    }
}
