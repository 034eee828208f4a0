/*
 * A StyledButton that uses rounded, rounded-border and solid drawables for its three button
 * styles. StyledButton applies its styling in its constructor by reading these virtual properties,
 * so the overrides already take effect on the first render.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Ralmevik.Droid.CustomViews
{
    /// <summary>
    /// Registers this Java name so that layouts can refer to the class.
    /// </summary>
    [Register("RoundedCornerButton")]
    public class RoundedCornerButton : StyledButton
    {
        protected override int PrimaryBackgroundResource => Resource.Drawable.bg_button_rounded;

        protected override int SecondaryBackgroundResource => Resource.Drawable.bg_button_rounded_border;

        protected override int TrinaryBackgroundResource => Resource.Drawable.bg_button_solid;

        public RoundedCornerButton(Context context) : base(context)
        {
        }

        /// <summary>
        /// Used by the runtime to wrap an existing Java object.
        /// </summary>
        protected RoundedCornerButton(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Uses the platform edit-text style attribute as the default style.
        /// </summary>
        public RoundedCornerButton(Context context, IAttributeSet attrs) : this(context, attrs, Android.Resource.Attribute.EditTextStyle)
        {
        }

        public RoundedCornerButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }
    }
}
