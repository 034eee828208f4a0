using Foundation;
using UIKit;
using CoreGraphics;
using System;
using Shiny;
using AVFoundation;
using Ralmevik.Core.Resources;
using Microsoft.Maui.ApplicationModel;
using WebKit;
using CoreAnimation;
using CoreMedia;

namespace Ralmevik.iOS.CustomControls
{
    public partial class VideoView : UIView
    {
        AVPlayerLayer _avPlayerLayer;
        AVQueuePlayer _avQueuePlayer;
        AVPlayerLooper _avPlayerLayerLooper;
        bool _loop;

        public bool Loop
        {
            set
            {
                _loop = value;
            }
        }

        public VideoView() : base()
        {
        }

        public VideoView(CGRect frame) : base(frame)
        {
        }

        public VideoView(IntPtr handle) : base(handle)
        {
        }

        public VideoView(NSCoder coder) : base(coder)
        {
        }

        public VideoView(NSObjectFlag flag) : base(flag)
        {
        }

        /// <summary>
        /// Each call adds a new layer and new observers, so it should run once per view.
        /// </summary>
        public void Configure(string videoUrl)
        {
            var playerItem = new AVPlayerItem(NSUrl.FromString(videoUrl));
            _avQueuePlayer = new AVQueuePlayer();
            _avPlayerLayer = AVPlayerLayer.FromPlayer(_avQueuePlayer);
            
            // Starting frame of screen width by 128 points; LayoutSubviews later resizes it to the
            // view's bounds.
            _avPlayerLayer.Frame = new CGRect(0, 0, UIScreen.MainScreen.Bounds.Width, 128);

            // Resize stretches the video to fill the frame without keeping its aspect ratio.
            _avPlayerLayer.VideoGravity = AVLayerVideoGravity.Resize;

            // Resumes playback when the app becomes active again; exceptions from Play are
            // swallowed.
            NSNotificationCenter.DefaultCenter.AddObserver(new NSString("didBecomeActiveNotification"), (arg) =>
            {
                try
                {
                    _avQueuePlayer.Play();
                }
                catch (Exception ex) { }
            });

            NSNotificationCenter.DefaultCenter.AddObserver(new NSString("willResignActiveNotification"), (arg) =>
            {
                _avQueuePlayer.Pause();
            });

            this.Layer.AddSublayer(_avPlayerLayer);
            
            // An invalid time range makes the looper repeat the whole item, with no clipping.
            _avPlayerLayerLooper = new AVPlayerLooper(_avQueuePlayer, playerItem, CMTimeRange.Invalid);
            
            _avQueuePlayer.Play();
        }

        /// <summary>
        /// The player layer exists only once Configure has given the view a video; until then
        /// there is nothing to size.
        /// </summary>
        public override void LayoutSubviews()
        {
            base.LayoutSubviews();
            if (_avPlayerLayer != null)
                _avPlayerLayer.Frame = new CGRect(0, 0, Bounds.Width, Bounds.Height);
        }

        public void Play() { _avQueuePlayer.Play(); }
        public void Pause() { _avQueuePlayer.Pause(); }
        /// <summary>
        /// Stop is a pause plus a seek to time zero; it does not tear down the player.
        /// </summary>
        public void Stop() { _avQueuePlayer.Pause(); _avQueuePlayer.Seek(new CMTime(0, 1)); }
    }
}
