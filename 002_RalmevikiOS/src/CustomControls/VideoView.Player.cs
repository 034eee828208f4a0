using System;
using UIKit;

namespace Ralmevik.iOS.CustomControls
{
    /// <summary>
    /// The playback members the tab screens call: a video view sized for its container, played
    /// (looping or from a time), paused and stopped; the time played so far is kept so a tab can
    /// resume where it was left. Until Configure has given it a video there is nothing to play.
    /// </summary>
    public partial class VideoView
    {
        private UIView _containingView;
        private int _videoIndex;
        private bool _autoPlay;
        private DateTime? _playingSince;
        private float _elapsed;

        public VideoView(float width, float height, int topOffset, bool autoPlay, string screenName)
            : base(new CoreGraphics.CGRect(0, topOffset, width, height))
        {
            _autoPlay = autoPlay;
            AccessibilityIdentifier = screenName;
        }

        /// <summary>Seconds played so far.</summary>
        public float TimeElapsed => _elapsed + (_playingSince.HasValue ? (float)(DateTime.UtcNow - _playingSince.Value).TotalSeconds : 0f);

        public void SetContainingView(UIView containingView)
        {
            _containingView = containingView;
            Frame = containingView?.Bounds ?? Frame;
            containingView?.AddSubview(this);
        }

        public void SetContainerIndex(int videoIndex, bool shouldAutoPlay)
        {
            _videoIndex = videoIndex;
            _autoPlay = shouldAutoPlay;
        }

        public void Play(bool isLooping)
        {
            Loop = isLooping;
            _elapsed = 0;
            Resume();
        }

        public void Play(float fromTime)
        {
            _elapsed = fromTime;
            Resume();
        }

        private void Resume()
        {
            _playingSince = DateTime.UtcNow;
            _avQueuePlayer?.Play();
        }

        public void PausePlayer()
        {
            _elapsed = TimeElapsed;
            _playingSince = null;
            _avQueuePlayer?.Pause();
        }

        /// <summary>Stops playing; the time reached is kept when given (a tab change), else it starts over.</summary>
        public void StopPlayer(bool battery, float timeElapsed = 0)
        {
            _playingSince = null;
            _elapsed = timeElapsed;
            _avQueuePlayer?.Pause();
        }
    }
}
