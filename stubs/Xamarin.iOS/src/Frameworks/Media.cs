// Stand-in for AVFoundation's player (AVQueuePlayer, AVPlayerItem, AVPlayerLayer,
// AVPlayerLooper) and CoreMedia's CMTime/CMTimeRange: the player keeps its item, rate and
// position; no media is decoded.
using System;
using CoreAnimation;
using CoreMedia;
using Foundation;
using ObjCRuntime;

namespace CoreMedia
{
	public struct CMTime
	{
		public long Value;
		public int TimeScale;

		public CMTime (long value, int timescale) { Value = value; TimeScale = timescale; }

		public static readonly CMTime Zero = new CMTime (0, 1);
		public static readonly CMTime Invalid = new CMTime (0, 0);
		public static CMTime FromSeconds (double seconds, int preferredTimeScale) => new CMTime ((long) (seconds * preferredTimeScale), preferredTimeScale);
		public double Seconds => TimeScale == 0 ? double.NaN : (double) Value / TimeScale;
		public bool IsInvalid => TimeScale == 0;
	}

	public struct CMTimeRange
	{
		public CMTime Start;
		public CMTime Duration;

		public static readonly CMTimeRange Zero = new CMTimeRange { Start = CMTime.Zero, Duration = CMTime.Zero };
		public static readonly CMTimeRange InvalidRange = new CMTimeRange { Start = CMTime.Invalid, Duration = CMTime.Invalid };
		public static CMTimeRange Invalid => InvalidRange;
	}
}

namespace AVFoundation
{
	public static class AVLayerVideoGravity
	{
		public static NSString ResizeAspect => new NSString ("AVLayerVideoGravityResizeAspect");
		public static NSString ResizeAspectFill => new NSString ("AVLayerVideoGravityResizeAspectFill");
		public static NSString Resize => new NSString ("AVLayerVideoGravityResize");
	}

	public enum AVPlayerActionAtItemEnd : long { Advance, Pause, None }

	public class AVAsset : NSObject
	{
		public static AVAsset FromUrl (NSUrl url) => new AVUrlAsset (url);
	}

	public class AVUrlAsset : AVAsset
	{
		public AVUrlAsset (NSUrl url) { Url = url; }
		public NSUrl Url { get; }
	}

	public class AVPlayerItem : NSObject
	{
		public AVPlayerItem (NSUrl url) { Asset = new AVUrlAsset (url); }
		public AVPlayerItem (AVAsset asset) { Asset = asset; }
		public static AVPlayerItem FromUrl (NSUrl url) => new AVPlayerItem (url);
		public AVAsset Asset { get; }
		public CMTime CurrentTime { get; internal set; } = CMTime.Zero;
		public static NSString DidPlayToEndTimeNotification => new NSString ("AVPlayerItemDidPlayToEndTimeNotification");
	}

	public class AVPlayer : NSObject
	{
		public AVPlayer () { }
		public AVPlayer (AVPlayerItem item) { CurrentItem = item; }
		public AVPlayer (NSUrl url) { CurrentItem = new AVPlayerItem (url); }

		public AVPlayerItem CurrentItem { get; protected set; }
		public float Rate { get; set; }
		public bool Muted { get; set; }
		public float Volume { get; set; } = 1;
		public AVPlayerActionAtItemEnd ActionAtItemEnd { get; set; }
		public CMTime CurrentTime => CurrentItem?.CurrentTime ?? CMTime.Zero;

		public virtual void Play () => Rate = 1;
		public virtual void Pause () => Rate = 0;

		public virtual void Seek (CMTime toTime)
		{
			if (CurrentItem is not null)
				CurrentItem.CurrentTime = toTime;
		}

		public virtual void ReplaceCurrentItemWithPlayerItem (AVPlayerItem item) => CurrentItem = item;
	}

	public class AVQueuePlayer : AVPlayer
	{
		readonly System.Collections.Generic.List<AVPlayerItem> items = new System.Collections.Generic.List<AVPlayerItem> ();

		public AVQueuePlayer () { }
		public AVQueuePlayer (AVPlayerItem [] items) { this.items.AddRange (items); CurrentItem = this.items.Count > 0 ? this.items [0] : null; }

		public AVPlayerItem [] Items => items.ToArray ();

		public void InsertItem (AVPlayerItem item, AVPlayerItem afterItem)
		{
			int i = afterItem is null ? items.Count : items.IndexOf (afterItem) + 1;
			items.Insert (Math.Clamp (i, 0, items.Count), item);
			CurrentItem ??= item;
		}

		public void RemoveAllItems () { items.Clear (); CurrentItem = null; }
		public void AdvanceToNextItem () { if (items.Count > 0) items.RemoveAt (0); CurrentItem = items.Count > 0 ? items [0] : null; }
	}

	public class AVPlayerLooper : NSObject
	{
		/// <summary>
		/// The real looper plays copies of the template item over and over within the time range;
		/// this stub ignores the range, appends the template item itself to the queue once and
		/// never loops, and DisableLooping does nothing.
		/// </summary>
		public AVPlayerLooper (AVQueuePlayer player, AVPlayerItem templateItem, CMTimeRange timeRange)
		{
			player.InsertItem (templateItem, null);
		}

		public void DisableLooping () { }
	}

	public class AVPlayerLayer : CALayer
	{
		public static AVPlayerLayer FromPlayer (AVPlayer player) => new AVPlayerLayer { Player = player };
		public AVPlayer Player { get; set; }
		public NSString VideoGravity { get; set; } = AVLayerVideoGravity.ResizeAspect;
		/// <summary>
		/// True as soon as the player has an item, unlike AVFoundation, which waits until the first
		/// video frame is ready to show.
		/// </summary>
		public bool ReadyForDisplay => Player?.CurrentItem is not null;
	}

	public enum AVAudioSessionCategoryOptions : ulong { MixWithOthers = 1, DuckOthers = 2 }

	public class AVAudioSession : NSObject
	{
		/// <summary>
		/// Returns a new session on every call, unlike AVFoundation, which returns the one shared
		/// session.
		/// </summary>
		public static AVAudioSession SharedInstance () => new AVAudioSession ();
		public NSError SetCategory (NSString category) => null;
		public NSError SetActive (bool active) => null;
	}
}
