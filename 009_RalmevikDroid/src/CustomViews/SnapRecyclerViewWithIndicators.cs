/*
 * Adds a row of dot indicators to the snapping list, one dot per item in the adapter's source,
 * with a selected drawable for the dot at the current position. Each position change runs the base
 * handling and then rebuilds the dots. Assigning IndicatorContainer immediately reports
 * InitialIndex, so the dots appear as soon as a container is attached.
 */
using System;

using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Extensions;

namespace Ralmevik.Droid.CustomViews
{
    public class SnapRecyclerViewWithIndicators : SnapRecyclerView
    {
        private LinearLayout _indicatorContainer;

        public LinearLayout IndicatorContainer
        {
            get { return _indicatorContainer; }
            set
            {
                _indicatorContainer = value;
                // Runs the full OnPositionChanged path, so IndexChangedCommand also receives
                // InitialIndex.
                OnPositionChanged(InitialIndex);
            }
        }

        private int _currentIndex;
        protected int SelectedResource = Resource.Drawable.ellipse_peacock_blue;
        protected int UnselectedResource = Resource.Drawable.ellipse_blue;

        /// <summary>
        /// The setter only redraws the dots; it neither scrolls the list nor runs the command.
        /// </summary>
        public int CurrentIndex
        {
            get { return _currentIndex; }
            set
            {
                _currentIndex = value;
                SetIndicator(_currentIndex);
            }
        }

        public SnapRecyclerViewWithIndicators(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        public SnapRecyclerViewWithIndicators(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public SnapRecyclerViewWithIndicators(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public override void OnPositionChanged(int position)
        {
            base.OnPositionChanged(position);
            SetIndicator(position);
        }

        /// <summary>
        /// Affects only later rebuilds; dots already shown keep their drawables until SetIndicator
        /// runs again.
        /// </summary>
        public void SetIndicatorColorResources(int selected, int unselected)
        {
            SelectedResource = selected;
            UnselectedResource = unselected;
        }

        protected void SetIndicator(int index)
        {
            // Posted to the container's queue, so the rebuild runs after the current work. With no
            // container, nothing is posted.
            IndicatorContainer?.Post(new Java.Lang.Runnable(() =>
            {
                IndicatorContainer?.RemoveAllViews();
                // A null adapter or source gives zero dots and leaves the container empty. An
                // index outside the range leaves every dot unselected.
                var imageViews = new ImageView[Adapter?.ItemsSource?.Count() ?? 0];

                for (var i = 0; i < (Adapter?.ItemsSource?.Count() ?? 0); i++)
                {
                    imageViews[i] = new ImageView(Context);
                    if (i == index)
                    {
                        imageViews[i].SetImageDrawable(AndroidX.Core.Content.ContextCompat.GetDrawable(Context, SelectedResource));
                    }
                    else
                    {
                        imageViews[i].SetImageDrawable(AndroidX.Core.Content.ContextCompat.GetDrawable(Context, UnselectedResource));
                    }

                    var params_ = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                    // Margins are in pixels, 10 on each side, so neighbouring dots end up 20
                    // pixels apart.
                    params_.SetMargins(10, 0, 10, 0);

                    IndicatorContainer?.AddView(imageViews[i], params_);
                }
            }));
        }
    }
}
