/*
 * Launch screen that plays a Lottie animation. When the animation ends, it reveals a hidden layout
 * and completes the view model's AnimationSource, so code waiting on the animation can continue.
 * OnCreate registers the activity as the animation's listener, and only the end callback does any
 * work.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.Core.View;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.Tools;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using Xamarin.Essentials;

namespace Ralmevik.Droid.Views
{
    [MvxActivityPresentation]
    [Activity(
        Theme = "@style/SplashTheme",
        Label = "LaunchView",
        ScreenOrientation = ScreenOrientation.Portrait)]
    [MetaData("com.urbanairship.push.iam.EXCLUDE_FROM_AUTO_SHOW", Value = "true")]
    public class LaunchActivity : BaseMvxActivity<LaunchViewModel>, Android.Animation.Animator.IAnimatorListener
    {
        [InjectView(Resource.Id.lottieView)]
        public Com.Airbnb.Lottie.LottieAnimationView AnimationView { get; set; }


        [InjectView(Resource.Id.linearLayout)]
        public Android.Widget.LinearLayout LinearLayout { get; set; }

        protected override int LayoutId => Resource.Layout.activity_launch;

        protected override void OnPause()
        {
            base.OnPause();
            // Replaces the transition Android plays as this activity is left with a fade in and
            // fade out.
            OverridePendingTransition(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {                     
            base.OnCreate(bundle);

            // Xamarin.Essentials must be initialised with the activity before any of its APIs are
            // used.
            Xamarin.Essentials.Platform.Init(this, bundle);

            AnimationView.AddAnimatorListener(this);
        }

        protected virtual void RequestWindowFeatures()
        {
            RequestWindowFeature(WindowFeatures.NoTitle);
        }


        #region AnimatorListener

        public void OnAnimationCancel(Android.Animation.Animator animation) { }
        public void OnAnimationEnd(Android.Animation.Animator animation) {
            // The animation can end after the user has left; views are touched only while the
            // activity is still alive.
            if (LinearLayout != null && !this.IsFinishing && !this.IsDestroyed)
            {
                LinearLayout.Visibility = Android.Views.ViewStates.Visible;
            }

            // Completed even when the layout step is skipped, so the view model is not left
            // waiting.
            ViewModel.AnimationSource.TrySetResult(true);           
        }
        public void OnAnimationRepeat(Android.Animation.Animator animation) { }
        public void OnAnimationStart(Android.Animation.Animator animation) { }
        #endregion
    }
}
