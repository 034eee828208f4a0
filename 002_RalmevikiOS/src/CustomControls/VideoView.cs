/*
 * Plays a video from a URL inside the view. Configure builds a queue player and a player layer,
 * adds the layer as a sublayer, loops the item when Loop was true, and starts playback. Two
 * notification observers pause the player when the app resigns active and resume it when the app
 * returns; RemoveObservers clears them on reconfiguration and on disposal. Play, Pause and Stop
 * need Configure to have run first, because the player field is null until then.
 */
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
        bool _loop = true;
        NSObject _didBecomeActiveObserver;
        NSObject _willResignActiveObserver;

        /// <summary>
        /// Only Configure reads this, so set it beforehand; changing it later does not affect the
        /// current video.
        /// </summary>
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
        /// Each call adds a new layer, so it should run once per view.
        /// </summary>
        public void Configure(string videoUrl)
        {
            // Drops the observers left by an earlier Configure so that its player no longer
            // follows app state.
            RemoveObservers();
            var playerItem = new AVPlayerItem(NSUrl.FromString(videoUrl));
            _avQueuePlayer = new AVQueuePlayer();
            // The lambdas capture this local, so each observer keeps driving the player it was
            // created with.
            var player = _avQueuePlayer;
            _avPlayerLayer = AVPlayerLayer.FromPlayer(_avQueuePlayer);
            
            // Provisional frame (screen width by 128 points) until LayoutSubviews sets it to the
            // view's bounds.
            _avPlayerLayer.Frame = new CGRect(0, 0, UIScreen.MainScreen.Bounds.Width, 128);

            // Resize stretches the picture to fill the layer without keeping its aspect ratio.
            _avPlayerLayer.VideoGravity = AVLayerVideoGravity.Resize;

            _didBecomeActiveObserver = NSNotificationCenter.DefaultCenter.AddObserver(UIApplication.DidBecomeActiveNotification, (arg) =>
            {
                try
                {
                    player.Play();
                }
                catch (Exception ex) { }
            });

            _willResignActiveObserver = NSNotificationCenter.DefaultCenter.AddObserver(UIApplication.WillResignActiveNotification, (arg) =>
            {
                player.Pause();
            });

            this.Layer.AddSublayer(_avPlayerLayer);
            
            // CMTimeRange.Invalid makes the looper replay the whole item. The field keeps the
            // looper alive, since looping stops once it is released. Otherwise the item is queued
            // once at the end of the queue, which is what the null after-item means.
            if (_loop)
                _avPlayerLayerLooper = new AVPlayerLooper(_avQueuePlayer, playerItem, CMTimeRange.Invalid);
            else
                _avQueuePlayer.InsertItem(playerItem, null);
            
            _avQueuePlayer.Play();
        }

        void RemoveObservers()
        {
            if (_didBecomeActiveObserver != null)
                NSNotificationCenter.DefaultCenter.RemoveObserver(_didBecomeActiveObserver);
            if (_willResignActiveObserver != null)
                NSNotificationCenter.DefaultCenter.RemoveObserver(_willResignActiveObserver);
            _didBecomeActiveObserver = null;
            _willResignActiveObserver = null;
        }

        protected override void Dispose(bool disposing)
        {
            RemoveObservers();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The player layer exists only once Configure has given the view a video; until then
        /// there is nothing to size.
        /// </summary>
        public override void LayoutSubviews()
        {
            base.LayoutSubviews();
            // Keeps the video filling the view at its current size after any resize.
            if (_avPlayerLayer != null)
                _avPlayerLayer.Frame = new CGRect(0, 0, Bounds.Width, Bounds.Height);
        }

        public void Play() { _avQueuePlayer.Play(); }
        public void Pause() { _avQueuePlayer.Pause(); }
        /// <summary>
        /// Seeks to zero (value 0, timescale 1) after pausing, so the next Play starts from the
        /// beginning.
        /// </summary>
        public void Stop() { _avQueuePlayer.Pause(); _avQueuePlayer.Seek(new CMTime(0, 1)); }
    }
}
