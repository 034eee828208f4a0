// Stand-in for Airbnb.Lottie.LOTAnimationView, written from the iOS app's callers.
using System;
using CoreGraphics;
using Foundation;
using UIKit;

namespace Airbnb.Lottie
{
    /// <summary>
    /// Shows a named animation. The device stand-in draws no frames: Play runs the animation for
    /// AnimationDuration seconds on the main loop, then (unless it loops) calls CompletionHandler
    /// with true; a Stop or a new Play before then calls it with false.
    /// </summary>
    public class LOTAnimationView : UIView
    {
        private object _pending;

        public LOTAnimationView()
        {
        }

        public LOTAnimationView(CGRect frame) : base(frame)
        {
        }

        public string AnimationName { get; private set; }

        public bool LoopAnimation { get; set; }

        public bool IsAnimationPlaying { get; private set; }

        public double AnimationDuration { get; set; } = 1.5;

        public Action<bool> CompletionHandler { get; set; }

        public void SetAnimation(string animationName)
        {
            AnimationName = animationName;
            AccessibilityLabel = animationName;
        }

        public void Play()
        {
            Interrupt();
            IsAnimationPlaying = true;
            ScheduleEnd();
        }

        private void ScheduleEnd()
        {
            _pending = MainLoop.PostDelayed(TimeSpan.FromSeconds(AnimationDuration), () =>
            {
                _pending = null;
                if (LoopAnimation)
                {
                    ScheduleEnd();
                    return;
                }
                IsAnimationPlaying = false;
                CompletionHandler?.Invoke(true);
            });
        }

        public void Stop() => Interrupt();

        private void Interrupt()
        {
            if (_pending == null)
                return;
            MainLoop.Cancel(_pending);
            _pending = null;
            IsAnimationPlaying = false;
            CompletionHandler?.Invoke(false);
        }
    }
}
