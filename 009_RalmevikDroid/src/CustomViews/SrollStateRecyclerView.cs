/*
 * A vertical MvvmCross recycler view that republishes each scroll state change as a .NET event
 * carrying the raw state value.
 */
using System;
using Android.Content;
using Android.Util;
using MvvmCross.Platforms.Android.Views;
using AndroidX.RecyclerView.Widget;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Droid.CustomViews
{
    public class SrollStateRecyclerView : VerticalRecyclerView
    {
        public event EventHandler<int> ScrollStateChanged;

        public SrollStateRecyclerView(IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

		public SrollStateRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

		public SrollStateRecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
        }

		public override void OnScrollStateChanged(int state)
        {
            base.OnScrollStateChanged(state);
			// Raised after the base class has handled the change, with the integer state
			// RecyclerView passes in: idle, dragging or settling.
			ScrollStateChanged?.Invoke(this, state);
        }
	}
}
