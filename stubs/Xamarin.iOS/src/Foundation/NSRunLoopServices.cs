// Stand-in for Foundation's run-loop services: NSNotificationCenter, NSTimer, NSRunLoop,
// NSOperationQueue (its MainQueue runs on the main loop), and CoreFoundation's DispatchQueue.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ObjCRuntime;

namespace Foundation
{
	[Register ("NSNotification", true)]
	public class NSNotification : NSObject
	{
		internal NSNotification (NSString name, NSObject obj, NSDictionary userInfo)
		{
			Name = name;
			Object = obj;
			UserInfo = userInfo;
		}

		public static NSNotification FromName (string name, NSObject obj = null, NSDictionary userInfo = null) => new NSNotification (new NSString (name), obj, userInfo);

		public NSString Name { get; }
		public NSObject Object { get; }
		public NSDictionary UserInfo { get; }
	}

	public class NSNotificationEventArgs : EventArgs
	{
		public NSNotificationEventArgs (NSNotification notification) { Notification = notification; }
		public NSNotification Notification { get; }
	}

	[Register ("NSNotificationCenter", true)]
	public class NSNotificationCenter : NSObject
	{
		sealed class Observer : NSObject
		{
			public string Name;
			public NSObject Sender;
			public Action<NSNotification> Handler;
			public WeakReference<NSObject> Target;
			public Selector Selector;
			public NSOperationQueue Queue;
		}

		readonly List<Observer> observers = new List<Observer> ();

		public static NSNotificationCenter DefaultCenter { get; } = new NSNotificationCenter ();

		public NSObject AddObserver (NSString aName, Action<NSNotification> notify, NSObject fromObject)
		{
			var o = new Observer { Name = aName?.ToString (), Handler = notify, Sender = fromObject };
			lock (observers)
				observers.Add (o);
			return o;
		}

		public NSObject AddObserver (NSString aName, Action<NSNotification> notify) => AddObserver (aName, notify, null);

		public NSObject AddObserver (NSString name, NSObject obj, NSOperationQueue queue, Action<NSNotification> handler)
		{
			var o = (Observer) AddObserver (name, handler, obj);
			o.Queue = queue;
			return o;
		}

		public void AddObserver (NSObject observer, Selector aSelector, NSString aName, NSObject anObject)
		{
			lock (observers)
				observers.Add (new Observer { Name = aName?.ToString (), Sender = anObject, Target = new WeakReference<NSObject> (observer), Selector = aSelector });
		}

		public void RemoveObserver (NSObject observer)
		{
			lock (observers)
				observers.RemoveAll (o => o == observer || (o.Target is not null && o.Target.TryGetTarget (out var t) && t == observer));
		}

		public void RemoveObserver (NSObject observer, NSString aName, NSObject anObject = null)
		{
			lock (observers)
				observers.RemoveAll (o => (o == observer || (o.Target is not null && o.Target.TryGetTarget (out var t) && t == observer)) && (aName is null || o.Name == aName.ToString ()));
		}

		public void RemoveObservers (IEnumerable<NSObject> keys)
		{
			foreach (var k in keys)
				RemoveObserver (k);
		}

		public void PostNotification (NSNotification notification)
		{
			Observer [] matching;
			lock (observers)
				matching = observers.Where (o => (o.Name is null || o.Name == notification.Name?.ToString ()) && (o.Sender is null || o.Sender == notification.Object)).ToArray ();
			foreach (var o in matching) {
				if (o.Handler is not null) {
					if (o.Queue is not null)
						o.Queue.AddOperation (() => o.Handler (notification));
					else
						o.Handler (notification);
				} else if (o.Target is not null && o.Target.TryGetTarget (out var target)) {
					target.PerformSelector (o.Selector, notification);
				}
			}
		}

		public void PostNotificationName (string aName, NSObject anObject) => PostNotification (new NSNotification (new NSString (aName), anObject, null));

		public void PostNotificationName (string aName, NSObject anObject, NSDictionary aUserInfo) => PostNotification (new NSNotification (new NSString (aName), anObject, aUserInfo));

		public void PostNotificationName (NSString aName, NSObject anObject) => PostNotification (new NSNotification (aName, anObject, null));

		public void PostNotificationName (NSString aName, NSObject anObject, NSDictionary aUserInfo) => PostNotification (new NSNotification (aName, anObject, aUserInfo));
	}

	[Register ("NSTimer", true)]
	public class NSTimer : NSObject
	{
		readonly Action<NSTimer> action;
		object token;

		NSTimer (TimeSpan interval, bool repeats, Action<NSTimer> action)
		{
			TimeInterval = interval.TotalSeconds;
			Repeats = repeats;
			this.action = action;
			FireDate = NSDate.FromTimeIntervalSinceNow (interval.TotalSeconds);
		}

		public double TimeInterval { get; }
		public bool Repeats { get; }
		public bool IsValid { get; private set; }
		public NSDate FireDate { get; set; }
		public double Tolerance { get; set; }
		public NSObject UserInfo { get; set; }

		public static NSTimer CreateTimer (double seconds, bool repeats, Action<NSTimer> block) => new NSTimer (TimeSpan.FromSeconds (seconds), repeats, block);
		public static NSTimer CreateTimer (TimeSpan when, Action<NSTimer> action) => new NSTimer (when, false, action);
		public static NSTimer CreateRepeatingTimer (double seconds, Action<NSTimer> action) => new NSTimer (TimeSpan.FromSeconds (seconds), true, action);
		public static NSTimer CreateRepeatingTimer (TimeSpan when, Action<NSTimer> action) => new NSTimer (when, true, action);

		/// <summary>
		/// Scheduled timers always start on the main loop and ignore Tolerance. Foundation
		/// schedules them on the current thread's run loop.
		/// </summary>
		public static NSTimer CreateScheduledTimer (double seconds, bool repeats, Action<NSTimer> block) => Schedule (new NSTimer (TimeSpan.FromSeconds (seconds), repeats, block));
		public static NSTimer CreateScheduledTimer (TimeSpan when, Action<NSTimer> action) => Schedule (new NSTimer (when, false, action));
		public static NSTimer CreateScheduledTimer (double seconds, Action<NSTimer> action) => Schedule (new NSTimer (TimeSpan.FromSeconds (seconds), false, action));
		public static NSTimer CreateRepeatingScheduledTimer (double seconds, Action<NSTimer> action) => Schedule (new NSTimer (TimeSpan.FromSeconds (seconds), true, action));
		public static NSTimer CreateRepeatingScheduledTimer (TimeSpan when, Action<NSTimer> action) => Schedule (new NSTimer (when, true, action));

		public static NSTimer CreateScheduledTimer (double seconds, NSObject target, Selector selector, NSObject userInfo, bool repeats) =>
			Schedule (new NSTimer (TimeSpan.FromSeconds (seconds), repeats, t => target.PerformSelector (selector, t)) { UserInfo = userInfo });

		static NSTimer Schedule (NSTimer timer)
		{
			timer.Start ();
			return timer;
		}

		internal void Start ()
		{
			if (IsValid)
				return;
			IsValid = true;
			Arm ();
		}

		void Arm ()
		{
			token = MainLoop.PostDelayed (TimeSpan.FromSeconds (Math.Max (TimeInterval, 0.001)), () => {
				if (!IsValid)
					return;
				if (!Repeats)
					IsValid = false;
				action?.Invoke (this);
				if (Repeats && IsValid)
					Arm ();
			});
		}

		public void Fire ()
		{
			action?.Invoke (this);
			if (!Repeats)
				Invalidate ();
		}

		public void Invalidate ()
		{
			IsValid = false;
			MainLoop.Cancel (token);
		}

		protected override void Dispose (bool disposing)
		{
			Invalidate ();
			base.Dispose (disposing);
		}
	}

	public static class NSRunLoopMode
	{
		public static NSString Default => new NSString ("kCFRunLoopDefaultMode");
		public static NSString Common => new NSString ("kCFRunLoopCommonModes");
		public static NSString UITracking => new NSString ("UITrackingRunLoopMode");
	}

	[Register ("NSRunLoop", true)]
	public class NSRunLoop : NSObject
	{
		public static NSRunLoop Main { get; } = new NSRunLoop ();
		/// <summary>
		/// Every thread gets the main run loop here. Foundation's currentRunLoop returns the
		/// calling thread's own run loop.
		/// </summary>
		public static NSRunLoop Current => Main;
		public static NSString NSDefaultRunLoopMode => NSRunLoopMode.Default;
		public static NSString NSRunLoopCommonModes => NSRunLoopMode.Common;

		/// <summary>
		/// The mode is ignored and the timer always fires on the main loop. Foundation adds the
		/// timer to this run loop, where it fires only while the loop runs in that mode.
		/// </summary>
		public void AddTimer (NSTimer timer, NSString forMode) => timer.Start ();
	}

	[Register ("NSOperation", true)]
	public class NSOperation : NSObject
	{
		public bool IsCancelled { get; private set; }
		public virtual void Cancel () => IsCancelled = true;
	}

	[Register ("NSOperationQueue", true)]
	public class NSOperationQueue : NSObject
	{
		readonly bool main;

		public NSOperationQueue () { }

		NSOperationQueue (bool main)
		{
			this.main = main;
			Name = "main";
		}

		public static NSOperationQueue MainQueue { get; } = new NSOperationQueue (true);

		public static NSOperationQueue CurrentQueue => MainLoop.IsMainThread ? MainQueue : null;

		public string Name { get; set; }
		public nint MaxConcurrentOperationCount { get; set; } = -1;
		/// <summary>
		/// Suspended and MaxConcurrentOperationCount are stored but never read, so a suspended
		/// queue still starts work. In Foundation, a suspended queue starts no new operations.
		/// </summary>
		public bool Suspended { get; set; }

		public void AddOperation (Action operation)
		{
			if (operation is null)
				return;
			if (main)
				MainLoop.Post (operation);
			else
				Task.Run (operation);
		}

		/// <summary>
		/// These three have empty bodies here. In Foundation, the added NSOperation runs,
		/// CancelAllOperations cancels pending operations, and WaitUntilAllOperationsAreFinished
		/// blocks until they finish.
		/// </summary>
		public void AddOperation (NSOperation op) { }

		public void CancelAllOperations () { }

		public void WaitUntilAllOperationsAreFinished () { }
	}
}

namespace CoreFoundation
{
	using Foundation;

	public enum DispatchQualityOfService { UserInteractive = 0x21, UserInitiated = 0x19, Default = 0x15, Utility = 0x11, Background = 0x09, Unspecified = 0 }

	public enum DispatchQueuePriority : long { High = 2, Default = 0, Low = -2, Background = short.MinValue }

	public struct DispatchTime
	{
		public static readonly DispatchTime Now = new DispatchTime (0);
		public static readonly DispatchTime Forever = new DispatchTime (ulong.MaxValue);

		public DispatchTime (ulong nanoseconds) { Nanoseconds = nanoseconds; }
		public DispatchTime (DispatchTime when, long deltaNanoseconds) { Nanoseconds = (ulong) Math.Max (0, (long) when.Nanoseconds + deltaNanoseconds); }
		public DispatchTime (DispatchTime when, TimeSpan delta) : this (when, delta.Ticks * 100) { }

		public ulong Nanoseconds { get; }
		/// <summary>
		/// Nanoseconds is read as a delay from the moment of use, so new DispatchTime(Now, 2 s)
		/// waits 2 s whenever it is passed. In libdispatch, dispatch_time gives an absolute point
		/// on the clock.
		/// </summary>
		internal TimeSpan Delay => Nanoseconds == ulong.MaxValue ? Timeout.InfiniteTimeSpan : TimeSpan.FromTicks ((long) (Nanoseconds / 100));
	}

	// Grand Central Dispatch: the main queue runs on the main loop, the others on the pool.
	public class DispatchQueue
	{
		readonly bool main;
		readonly object serial = new object ();

		public DispatchQueue (string label) : this (label, false) { }

		/// <summary>
		/// The concurrent flag is ignored: every action on a non-main queue takes the same lock, so
		/// even the global queue runs one block at a time. Tasks may also win the lock out of
		/// submission order, while a GCD serial queue is strictly FIFO.
		/// </summary>
		public DispatchQueue (string label, bool concurrent)
		{
			Label = label;
		}

		DispatchQueue (bool main)
		{
			this.main = main;
			Label = "com.apple.main-thread";
		}

		public static DispatchQueue MainQueue { get; } = new DispatchQueue (true);

		public static DispatchQueue DefaultGlobalQueue { get; } = new DispatchQueue ("global", true);

		/// <summary>
		/// Every priority and quality of service maps to the one shared global queue.
		/// </summary>
		public static DispatchQueue GetGlobalQueue (DispatchQueuePriority priority) => DefaultGlobalQueue;

		public static DispatchQueue GetGlobalQueue (DispatchQualityOfService service) => DefaultGlobalQueue;

		public string Label { get; }

		public static string CurrentQueueLabel => MainLoop.IsMainThread ? MainQueue.Label : "global";

		public void DispatchAsync (Action action)
		{
			if (main)
				MainLoop.Post (action);
			else
				Task.Run (() => { lock (serial) action (); });
		}

		public void DispatchSync (Action action)
		{
			if (main)
				MainLoop.Invoke (action);
			else
				lock (serial)
					action ();
		}

		public void DispatchAfter (DispatchTime when, Action action)
		{
			if (main)
				MainLoop.PostDelayed (when.Delay, action);
			else
				Task.Delay (when.Delay).ContinueWith (_ => { lock (serial) action (); });
		}

		public void DispatchBarrierAsync (Action action) => DispatchAsync (action);

		public static void MainIteration () { }
	}

	public static class DispatchSource
	{
	}

	public class DispatchGroup
	{
		int pending;
		readonly List<(DispatchQueue, Action)> notify = new List<(DispatchQueue, Action)> ();

		public static DispatchGroup Create () => new DispatchGroup ();

		public void Enter () => Interlocked.Increment (ref pending);

		public void Leave ()
		{
			if (Interlocked.Decrement (ref pending) != 0)
				return;
			(DispatchQueue, Action) [] list;
			lock (notify) {
				list = notify.ToArray ();
				notify.Clear ();
			}
			foreach (var (q, a) in list)
				q.DispatchAsync (a);
		}

		public void Notify (DispatchQueue queue, Action action)
		{
			if (Volatile.Read (ref pending) == 0) {
				queue.DispatchAsync (action);
				return;
			}
			lock (notify)
				notify.Add ((queue, action));
		}

		public bool Wait (DispatchTime timeout) => SpinWait.SpinUntil (() => Volatile.Read (ref pending) == 0, timeout.Delay);
	}
}
