/*
 * Provides a shared base activity for MvvmCross screens that wires a toolbar with a custom title,
 * logo and left menu, and a tinted back arrow. The arrow is shown only while the fragment back
 * stack is non-empty. OnCreate inflates the layout, then sets up the toolbar, then watches
 * back-stack changes so the arrow is refreshed. Back presses go first to the fragment in the
 * content frame, then pop the stack, then close the activity. Permission, intent and activity
 * results are forwarded to Shiny and Xamarin.Essentials. A generic subclass gives a typed
 * ViewModel, and a touch-tracking layout records whether a map under it is being touched.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using Shiny;
using Ralmevik.Droid.Base;
using Xamarin.Essentials;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Graphics;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using ActionMenuView = AndroidX.AppCompat.Widget.ActionMenuView;

namespace Ralmevik.Droid
{
    public abstract class BaseMvxActivity : MvxActivity, View.IOnClickListener
    {
        protected TextView titleTextView;
        protected ImageView titleImageView;
        public CustomViews.BindableProgress ProgressDialog;
        protected abstract int LayoutId { get; }
        protected virtual bool ShowBackButton => GetShouldShowBackButton();

        public ActionMenuView LeftMenu { get; set; }

        public virtual string GetTitle()
        {
            return titleTextView?.Text;
        }

        /// <summary>
        /// Needs SetupToolBar to have found a toolbar, since titleTextView is dereferenced
        /// directly. A null value keeps the current text but still switches from logo to text.
        /// </summary>
        public virtual void SetTitle(string value)
        {
            titleTextView.Visibility = ViewStates.Visible;
            titleImageView.Visibility = ViewStates.Gone;

            titleTextView.Text = value ?? titleTextView.Text;
        }
        public Toolbar Toolbar { get; set; }

        protected BaseMvxActivity()
        {
            ProgressDialog = new CustomViews.BindableProgress(this);
        }

        protected override void OnCreate(Bundle bundle)
        {
            // Shiny's hook runs before base.OnCreate; the layout must be set before any
            // FindViewById call, so the toolbar lookup comes after SetContentView and injection.
            Shiny.AndroidHooks.ShinyOnCreate(this);
            base.OnCreate(bundle);
            SetContentView(LayoutId);
            Cheeseknife.Inject(this);

            Toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetupToolBar(Toolbar);

            // Each push or pop on the fragment stack re-evaluates the back arrow.
            SupportFragmentManager.BackStackChanged += OnBackStackChanged;
        }

        protected override void OnDestroy()
        {
            if (ProgressDialog?.Visible is true)
            {
                ProgressDialog.Visible = false;
            }
            // Detaching the handler here stops the fragment manager from calling back into a
            // destroyed activity.
            SupportFragmentManager.BackStackChanged -= OnBackStackChanged;
            Cheeseknife.Reset(this);
            base.OnDestroy();
        }

        #region MENU OPTIONS
        public void RefreshBackButtonState()
        {
            SupportActionBar.SetDisplayHomeAsUpEnabled(ShowBackButton);
        }

        protected virtual void OnBackStackChanged(object sender, EventArgs e)
        {
            RefreshBackButtonState();
        }

        /// <summary>
        /// With no toolbar in the layout this returns early, leaving the title views and LeftMenu
        /// null; GetTitle copes with that through its null-conditional access.
        /// </summary>
        protected virtual void SetupToolBar(Toolbar toolbar)
        {
            if (toolbar is null)
            {
                return;
            }
            SetSupportActionBar(Toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(ShowBackButton);
            // The built-in title and logo are turned off so only the custom toolbarTitle and
            // toolbarImage views show.
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            SupportActionBar.SetDisplayUseLogoEnabled(false);

            titleTextView = Toolbar.FindViewById<TextView>(Resource.Id.toolbarTitle);
            titleImageView = Toolbar.FindViewById<ImageView>(Resource.Id.toolbarImage);
            LeftMenu = Toolbar.FindViewById<ActionMenuView>(Resource.Id.leftMenu);
            // The text title is the default; ShowToolbarLogo swaps to the image.
            titleImageView.Visibility = ViewStates.Gone;
            SetBackButtonDrawable(UpIndicatorResourceId);
            // Tapping the navigation icon calls OnClick, which runs the same path as the hardware
            // back button.
            Toolbar.SetNavigationOnClickListener(this);
        }

        public void ShowToolbarLogo()
        {
            titleTextView.Visibility = ViewStates.Gone;
            titleImageView.Visibility = ViewStates.Visible;
        }

        protected void SetBackButtonDrawable(int resourceId)
        {
            var upArrow = ContextCompat.GetDrawable(this, resourceId);
            // Tints the arrow with the brand_primary color using SrcAtop, so only the drawable's
            // opaque pixels take the color.
            upArrow.SetColorFilter(BlendModeColorFilterCompat.CreateBlendModeColorFilterCompat(ContextCompat.GetColor(this, Resource.Color.brand_primary), BlendModeCompat.SrcAtop));
            SupportActionBar.SetHomeAsUpIndicator(upArrow);
        }

        protected virtual int UpIndicatorResourceId => Resource.Drawable.ic_back;

        /// <summary>
        /// Example: one fragment pushed gives a count of 1, so the arrow shows; at the root the
        /// count is 0, so it is hidden.
        /// </summary>
        protected virtual bool GetShouldShowBackButton()
        {
            return SupportFragmentManager.BackStackEntryCount > 0;
        }

        public virtual void ToggleToolbarVisbility(bool show)
        {
            Toolbar.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
        }

        #endregion
        public void OnClick(View v)
        {
            OnBackPressed();
        }

        public override void OnBackPressed()
        {
            // A BaseFragment in the content frame can consume the press by returning true.
            // Otherwise the stack is popped at once, or the activity finishes when the stack is
            // empty.
            if (SupportFragmentManager.FindFragmentById(Resource.Id.content_frame) is BaseFragment baseFragment)
            {
                if (baseFragment.OnBackPressed())
                {
                    return;
                }
            }

            if (SupportFragmentManager.BackStackEntryCount > 0)
            {
                SupportFragmentManager.PopBackStackImmediate();
            }
            else
            {
                Finish();
            }
        }

        /// <summary>
        /// One permission result is passed to Xamarin.Essentials, the base activity and Shiny, in
        /// that order.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults)
        {
            Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            AndroidHooks.ShinyOnRequestPermissionsResult(this, requestCode, permissions, grantResults);
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            AndroidHooks.ShinyOnNewIntent(this, intent);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            AndroidHooks.ShinyOnActivityResult(this, requestCode, resultCode, data);
        }

        public virtual BaseFragment GetVisibleFragment()
        {
            return SupportFragmentManager.FindFragmentById(Resource.Id.content_frame) as BaseFragment;
        }
    }

    public abstract class BaseMvxActivity<TViewModel> : BaseMvxActivity
    where TViewModel : class, IMvxViewModel
    {
        new public TViewModel ViewModel
        {
            // The cast throws InvalidCastException if the base ViewModel holds another type.
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }
    }

    public class TouchableWrapper : FrameLayout
    {
        const int SCROLL_TIME = 1000; // in milliseconds

        public bool MapTouched { get; set; } = false;

        DateTime lastTouched = DateTime.MinValue;

        public TouchableWrapper(Context context, global::Android.Util.IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public TouchableWrapper(Context context) : base(context)
        {
        }

        /// <summary>
        /// Down marks the map as touched. Up clears the flag only after a hold longer than
        /// SCROLL_TIME. Example: Down at 0 ms and Up at 400 ms keeps MapTouched true; Up at 1500 ms
        /// clears it. An Up with no earlier Down measures from DateTime.MinValue, so the flag
        /// clears.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    lastTouched = DateTime.UtcNow;
                    MapTouched = true;
                    break;
                case MotionEventActions.Up:
                    if ((DateTime.UtcNow - lastTouched).TotalMilliseconds > SCROLL_TIME)
                    {
                        MapTouched = false;
                    }
                    break;
            }
            // The event is always passed on, so child views still receive every touch.
            return base.DispatchTouchEvent(e);
        }
    }
}
