/*
 * A RecyclerView that snaps like a pager, moving one item per fling. A nested LinearSnapHelper
 * subclass picks the target item from the fling direction, stores it as CurrentPosition and
 * reports it back to the view through OnPositionChanged, which forwards it to IndexChangedCommand.
 * Every constructor calls Setup, so the snapping works whether the view comes from code, XML or a
 * JNI handle.
 */
using System;

using Android.Content;
using Android.Util;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using View = Android.Views.View;

namespace Ralmevik.Droid.CustomViews
{
    public class SnapRecyclerView : MvxRecyclerView
    {
        private ViewPagerBehaviorHelper _helper;
        /// <summary>
        /// The starting index that SnapRecyclerViewWithIndicators reports when its indicator
        /// container is assigned.
        /// </summary>
        public int InitialIndex = 0;

        public IMvxCommand<int> IndexChangedCommand { get; set; }

        public SnapRecyclerView(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
            : base(handle, transfer)
        {
            Setup();
        }

        public SnapRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Setup();
        }

        public SnapRecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Setup();
        }

        private void Setup()
        {
            _helper = new ViewPagerBehaviorHelper(new WeakReference<SnapRecyclerView>(this));
            _helper.AttachToRecyclerView(this);
            // Tells RecyclerView that adapter changes do not alter its size, so it can skip a full
            // relayout.
            HasFixedSize = true;
            ItemTemplateSelector = new ItemTemplateSelector();
        }

        /// <summary>
        /// The command always receives the position passed in. If the helper's CurrentPosition
        /// differs from it, the list then scrolls to CurrentPosition. When this is called from
        /// FindTargetSnapPosition, the two values are equal and no scroll happens.
        /// </summary>
        public virtual void OnPositionChanged(int position)
        {
            IndexChangedCommand?.Execute(position);
            
            var validPosition = position;
            if (_helper.CurrentPosition != position)
            {
                validPosition = _helper.CurrentPosition;
                ScrollToPosition(validPosition);
            }
        }

        private class ViewPagerBehaviorHelper : LinearSnapHelper
        {
            /// <summary>
            /// Held weakly, so this reference does not keep the view alive.
            /// </summary>
            private readonly WeakReference<SnapRecyclerView> _recyclerView;

            public int CurrentPosition { get; set; }

            /// <summary>
            /// Leaves the view reference null. FindTargetSnapPosition then updates CurrentPosition
            /// without notifying any view.
            /// </summary>
            public ViewPagerBehaviorHelper()
            {
            }

            public ViewPagerBehaviorHelper(WeakReference<SnapRecyclerView> recyclerView)
            {
                _recyclerView = recyclerView;
            }

            public override int FindTargetSnapPosition(RecyclerView.LayoutManager layoutManager, int velocityX, int velocityY)
            {
                View view = FindSnapView(layoutManager);
                // Returns -1, which is RecyclerView.NoPosition and tells the snap helper that no
                // target was found.
                if (view == null)
                    return -1;

                var currentPosition = layoutManager.GetPosition(view);
                var position = -1;
                // The velocity sign only chooses the direction and its size is ignored, so any
                // fling moves one item before clamping.
                if (layoutManager.CanScrollHorizontally())
                {
                    if (velocityX < 0)
                    {
                        position = currentPosition - 1;
                    }
                    else
                    {
                        position = currentPosition + 1;
                    }
                }

                // Checked after the horizontal case, so a manager that scrolls both ways uses the
                // vertical velocity.
                if (layoutManager.CanScrollVertically())
                {
                    if (velocityY < 0)
                    {
                        position = currentPosition - 1;
                    }
                    else
                    {
                        position = currentPosition + 1;
                    }
                }

                var minPos = 0;
                // Clamps to the valid range. For example, at item 4 of 5 a forward fling gives 5,
                // which is clamped to 4. A manager that scrolls neither way leaves -1, which is
                // clamped to 0.
                position = Math.Min(layoutManager.ItemCount - 1, Math.Max(position, minPos));

                CurrentPosition = position;

                if (_recyclerView?.TryGetTarget(out var control) == true)
                {
                    control.OnPositionChanged(position);
                }

                return position;
            }
        }
    }
}
