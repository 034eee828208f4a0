/*
 * Plays a looping video from the app's assets by pairing a MediaPlayer with the drawing surface of
 * a full-size VideoView child. StartPlaying creates a player for each new file and registers this
 * view for surface callbacks, which hand the surface to the player when it is created or changed.
 * StopPlaying unregisters and releases the player. PausePlaying keeps the player, so the same file
 * can resume.
 */
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Media;
using Android.Util;
using System;

namespace Ralmevik.Droid.CustomViews
{
    public class VideoPlayView : LinearLayout, ISurfaceHolderCallback
    {
        string _currentFile;
        VideoView _videoView;

        MediaPlayer _player;

        public VideoPlayView(Context context) : base(context)
        {
            Setup();
        }

        protected VideoPlayView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer)
           : base(javaReference, transfer)
        {
            Setup();
        }

        public VideoPlayView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Setup();
        }

        public VideoPlayView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Setup();
        }

        void Setup()
        {
            Orientation = global::Android.Widget.Orientation.Horizontal;
            _videoView = new VideoView(Context);
            AddView(_videoView, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        public void StartPlaying(string fileName)
        {
            // The same file with a live player resumes from where it paused instead of reopening
            // the asset.
            if (fileName == _currentFile && _player != null)
            {
                _player.Start();
                return;
            }

            // Releases any previous player first, so at most one is held.
            StopPlaying();

            _currentFile = fileName;

            _videoView.Holder.AddCallback(this);
            _player = new MediaPlayer();

            // OpenFd works only for assets stored uncompressed, and Prepare runs synchronously on
            // the calling thread.
            var assetDescriptor = Context.Assets.OpenFd(fileName);
            if (assetDescriptor != null)
            {
                _player.Looping = true;
                _player.SetDataSource(assetDescriptor.FileDescriptor, assetDescriptor.StartOffset, assetDescriptor.Length);
                _player.Prepare();
                _player.Start();
            }
        }

        public void StopPlaying()
        {
            // Clearing the name makes the next StartPlaying rebuild the player, even for the same
            // file.
            _currentFile = string.Empty;

            if (_player != null)
            {
                _videoView.Holder.RemoveCallback(this);
                _player.Stop();
                _player.Reset();
                _player.Release();
                _player.Dispose();
                _player = null;
            }
        }

        public void PausePlaying()
        {
            _player?.Pause();
        }

        public void SurfaceChanged(ISurfaceHolder holder, global::Android.Graphics.Format format, int width, int height)
        {
            Console.WriteLine("SurfaceChanged");
            // Attaching on both creation and change keeps the player drawing to the current
            // surface.
            _player.SetDisplay(holder);
        }

        public void SurfaceCreated(ISurfaceHolder holder)
        {
            Console.WriteLine("SurfaceCreated");
            _player.SetDisplay(holder);
        }

        public void SurfaceDestroyed(ISurfaceHolder holder)
        {
            Console.WriteLine("SurfaceDestroyed");
        }
    }
}
