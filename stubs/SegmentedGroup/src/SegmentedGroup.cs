// Stand-in for the SegmentedGroup Android binding (Info.Hoang8f.Android.Segmented.SegmentedGroup),
// written from the Android app's callers: a radio group whose radio buttons are shown as joined
// segments; Check(id) selects one. On the text device it behaves as its radio group.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Info.Hoang8f.Android.Segmented
{
    [Register("info/hoang8f/android/segmented/SegmentedGroup")]
    public class SegmentedGroup : RadioGroup
    {
        public SegmentedGroup(Context context)
            : base(context)
        {
            Orientation = Orientation.Horizontal;
        }

        public SegmentedGroup(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Orientation = Orientation.Horizontal;
        }

        /// <summary>Redraws the segments after buttons were added or removed.</summary>
        public void UpdateBackground()
        {
        }
    }
}
