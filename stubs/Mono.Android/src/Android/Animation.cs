// Stand-in for Android.Animation: a value animator runs on the main loop, stepping from start to
// end over its duration (after its start delay), raising Update for each step and AnimationEnd
// at the end.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Runtime;

namespace Android.Animation
{
    public abstract class Animator : Java.Lang.Object
    {
        readonly List<IAnimatorListener> _listeners = new List<IAnimatorListener>();

        public long StartDelay { get; set; }

        public event EventHandler AnimationEnd;
        public event EventHandler AnimationStart;

        public void AddListener(IAnimatorListener listener) => _listeners.Add(listener);

        public void RemoveListener(IAnimatorListener listener) => _listeners.Remove(listener);

        protected void RaiseStart()
        {
            AnimationStart?.Invoke(this, EventArgs.Empty);
            foreach (var l in _listeners.ToArray())
                l.OnAnimationStart(this);
        }

        protected void RaiseEnd()
        {
            AnimationEnd?.Invoke(this, EventArgs.Empty);
            foreach (var l in _listeners.ToArray())
                l.OnAnimationEnd(this);
        }

        public abstract void Start();

        public interface IAnimatorListener : IJavaObject
        {
            void OnAnimationCancel(Animator animation);
            void OnAnimationEnd(Animator animation);
            void OnAnimationRepeat(Animator animation);
            void OnAnimationStart(Animator animation);
        }
    }

    public class ValueAnimator : Animator
    {
        /// <summary>
        /// Steps is fixed at four, so Update fires five times (steps 0 to 4) with evenly spaced
        /// integer values, unlike Android, which updates on every frame and eases the values
        /// through an accelerate-decelerate interpolator.
        /// </summary>
        const int Steps = 4;
        int[] _values;
        long _duration = 300;

        public object AnimatedValue { get; private set; }

        public event EventHandler<AnimatorUpdateEventArgs> Update;

        public static ValueAnimator OfInt(params int[] values) => new ValueAnimator { _values = values, AnimatedValue = values.Length > 0 ? values[0] : 0 };

        public ValueAnimator SetDuration(long duration)
        {
            _duration = duration;
            return this;
        }

        public override void Start()
        {
            Device.PostDelayed(() =>
            {
                RaiseStart();
                Step(0);
            }, StartDelay);
        }

        void Step(int step)
        {
            var from = _values.Length > 1 ? _values[0] : 0;
            // Only the first and last values are used, so middle values passed to OfInt are
            // skipped, whereas Android animates through each given value in turn.
            var to = _values.Length > 0 ? _values[_values.Length - 1] : 0;
            AnimatedValue = from + (to - from) * step / Steps;
            Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
            if (step < Steps)
                Device.PostDelayed(() => Step(step + 1), _duration / Steps);
            else
                RaiseEnd();
        }

        public class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation) { Animation = animation; }
            public ValueAnimator Animation { get; }
        }
    }
}
