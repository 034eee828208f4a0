/*
 * A button whose background drawable and text color follow a ButtonStyle value and its enabled
 * state. Construction and the ButtonStyle and Enabled setters all call OnBindProperty. It picks
 * the drawable from three virtual resource properties, so subclasses can swap drawables without
 * touching the color rules. Disabled buttons use dark blue text in every style.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels;
using MvvmCross.Plugin.Color.Platforms.Android;

namespace Ralmevik.Droid.CustomViews
{
    public class StyledButton : Button
    {
        private ButtonStyle _buttonType;

        /// <summary>
        /// Can be overridden, but it is read during construction, so an override must not depend on
        /// fields set in a subclass constructor.
        /// </summary>
        protected virtual int PrimaryBackgroundResource => Resource.Drawable.bg_button_rect_white;

        protected virtual int SecondaryBackgroundResource => Resource.Drawable.bg_button_rect_white_blue;

        protected virtual int TrinaryBackgroundResource => Resource.Drawable.bg_button_rect_blue;

        public ButtonStyle ButtonStyle
        {
            get { return _buttonType; }
            set
            {
                _buttonType = value;
                OnBindProperty();
            }
        }

        /// <summary>
        /// Overridden so that enabling or disabling the button restyles its text color right away.
        /// </summary>
        public override bool Enabled
        {
            get => base.Enabled;
            set
            {
                base.Enabled = value;
                OnBindProperty();
            }
        }

        public StyledButton(Context context) : base(context)
        {
            Setup();
        }

        protected StyledButton(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Setup();
        }

        /// <summary>
        /// Setup also runs in the chained constructor; running it again sets the same values.
        /// </summary>
        public StyledButton(Context context, IAttributeSet attrs) : this(context, attrs, Android.Resource.Attribute.EditTextStyle)
        {
            Setup();
        }

        public StyledButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Setup();
        }

        private void Setup()
        {
            // Not focusable in touch mode, so the first tap triggers a click instead of taking
            // focus.
            FocusableInTouchMode = false;
            // Keeps the current typeface and makes it bold.
            SetTypeface(Typeface, TypefaceStyle.Bold);
            TextAlignment = Android.Views.TextAlignment.Center;
            Gravity = GravityFlags.Center;
            OnBindProperty();
        }

        private void OnBindProperty()
        {
            switch (_buttonType)
            {
                case ButtonStyle.Primary:
                    SetBackgroundResource(PrimaryBackgroundResource);
                    SetTextColor(Enabled ? Colors.White.ToNativeColor() : Colors.DarkBlue.ToNativeColor());
                    break;
                case ButtonStyle.Secondary:
                    SetBackgroundResource(SecondaryBackgroundResource);
                    SetTextColor(Enabled ? Colors.PeacockBlue.ToNativeColor() : Colors.DarkBlue.ToNativeColor());
                    break;
                case ButtonStyle.Trinary:
                    SetBackgroundResource(TrinaryBackgroundResource);
                    SetTextColor(Enabled ? Colors.White.ToNativeColor() : Colors.DarkBlue.ToNativeColor());
                    break;
                default:
                    // Any value outside the three named styles removes the background (resource 0)
                    // and uses azure text.
                    SetBackgroundResource(0);
                    SetTextColor(Enabled ? Colors.Azure.ToNativeColor() : Colors.DarkBlue.ToNativeColor());
                    break;
            }
        }
    }
}
