// Stand-in for Lottie on Android (Com.Airbnb.Lottie.LottieAnimationView), written from the
// Android app's callers: the launch screen listens for the end of its animation. An animation
// here is a timed run on the main loop (its listeners get start and end) and draws nothing; as
// in Lottie, the layout attribute lottie_autoPlay="true" starts it when the view is attached.
using System;
using System.Collections.Generic;
using Android.Animation;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Com.Airbnb.Lottie
{
    [Register("com/airbnb/lottie/LottieAnimationView")]
    public class LottieAnimationView : ImageView
    {
        private const string AppNs = "http://schemas.android.com/apk/res-auto";
        private readonly List<Animator.IAnimatorListener> _listeners = new List<Animator.IAnimatorListener>();
        private ValueAnimator _animator;
        private bool _autoPlay;

        public LottieAnimationView(Context context)
            : base(context)
        {
        }

        public LottieAnimationView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            _autoPlay = attrs?.GetAttributeValue(AppNs, "lottie_autoPlay") == "true";
            AnimationName = attrs?.GetAttributeValue(AppNs, "lottie_fileName") ?? attrs?.GetAttributeValue(AppNs, "lottie_rawRes");
        }

        /// <summary>The animation file the view shows.</summary>
        public string AnimationName { get; private set; }

        /// <summary>How long one run of the animation takes, in milliseconds.</summary>
        public long Duration { get; set; } = 1500;

        public bool IsAnimating { get; private set; }

        public void SetAnimation(string assetName) => AnimationName = assetName;

        public void AddAnimatorListener(Animator.IAnimatorListener listener)
        {
            if (listener != null && !_listeners.Contains(listener))
                _listeners.Add(listener);
        }

        public void RemoveAnimatorListener(Animator.IAnimatorListener listener) => _listeners.Remove(listener);

        public void RemoveAllAnimatorListeners() => _listeners.Clear();

        /// <summary>Runs the animation once: listeners get OnAnimationStart, then OnAnimationEnd after Duration.</summary>
        public void PlayAnimation()
        {
            if (IsAnimating)
                return;
            IsAnimating = true;
            var animator = ValueAnimator.OfInt(0, 100).SetDuration(Duration);
            _animator = animator;
            animator.AnimationStart += (s, e) =>
            {
                foreach (var listener in _listeners.ToArray())
                    listener.OnAnimationStart(animator);
            };
            animator.AnimationEnd += (s, e) =>
            {
                if (!ReferenceEquals(_animator, animator))
                    return;
                IsAnimating = false;
                _animator = null;
                foreach (var listener in _listeners.ToArray())
                    listener.OnAnimationEnd(animator);
            };
            animator.Start();
        }

        /// <summary>Stops a running animation; listeners get OnAnimationCancel and no end.</summary>
        public void CancelAnimation()
        {
            var animator = _animator;
            if (animator == null)
                return;
            _animator = null;
            IsAnimating = false;
            foreach (var listener in _listeners.ToArray())
                listener.OnAnimationCancel(animator);
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            if (_autoPlay)
            {
                _autoPlay = false;
                PlayAnimation();
            }
        }
    }
}
