// Stand-in for the device's main run loop (the thread UIKit, NSTimer, NSOperationQueue.MainQueue
// and DispatchQueue.MainQueue share): one queue of work and timers run on one thread.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Foundation
{
	public static class MainLoop
	{
		sealed class Timed
		{
			public DateTime Due;
			public Action Action;
			public long Order;
			public bool Cancelled;
		}

		static readonly object gate = new object ();
		static readonly Queue<Action> queue = new Queue<Action> ();
		static readonly List<Timed> timers = new List<Timed> ();
		static long order;
		static Thread mainThread;
		static bool running;
		static bool stopRequested;

		// Called when the queue runs dry (the screen is drawn then).
		public static event Action Idle;

		public static bool IsMainThread => mainThread is null || Thread.CurrentThread == mainThread;

		public static bool IsRunning => running;

		public static void Post (Action action)
		{
			if (action is null)
				return;
			lock (gate) {
				queue.Enqueue (action);
				Monitor.PulseAll (gate);
			}
		}

		// Runs the action on the main thread and waits for it.
		public static void Invoke (Action action)
		{
			if (action is null)
				return;
			if (!running || Thread.CurrentThread == mainThread) {
				action ();
				return;
			}
			Exception error = null;
			using (var done = new ManualResetEventSlim ()) {
				Post (() => {
					try {
						action ();
					} catch (Exception e) {
						error = e;
					} finally {
						done.Set ();
					}
				});
				done.Wait ();
			}
			if (error is not null)
				throw error;
		}

		public static object PostDelayed (TimeSpan delay, Action action)
		{
			var timed = new Timed { Due = DateTime.UtcNow + (delay < TimeSpan.Zero ? TimeSpan.Zero : delay), Action = action };
			lock (gate) {
				timed.Order = ++order;
				timers.Add (timed);
				Monitor.PulseAll (gate);
			}
			return timed;
		}

		public static void Cancel (object token)
		{
			if (token is Timed timed)
				lock (gate) {
					timed.Cancelled = true;
					timers.Remove (timed);
				}
		}

		public static void Stop ()
		{
			lock (gate) {
				stopRequested = true;
				Monitor.PulseAll (gate);
			}
		}

		// Runs the loop on the calling thread until Stop is called or the deadline passes.
		public static void Run (DateTime? deadline = null)
		{
			mainThread = Thread.CurrentThread;
			running = true;
			SynchronizationContext.SetSynchronizationContext (new MainLoopSynchronizationContext ());
			try {
				while (true) {
					Action next = null;
					bool idle = false;
					lock (gate) {
						// Stopping lets the work already queued finish first.
						if (stopRequested && queue.Count == 0)
							break;
						var now = DateTime.UtcNow;
						if (queue.Count > 0) {
							next = queue.Dequeue ();
						} else {
							Timed due = null;
							foreach (var t in timers)
								if (t.Due <= now && (due is null || t.Due < due.Due || (t.Due == due.Due && t.Order < due.Order)))
									due = t;
							if (due is not null) {
								timers.Remove (due);
								next = due.Action;
							} else {
								idle = true;
							}
						}
					}
					if (next is not null) {
						RunSafely (next);
						continue;
					}
					if (idle)
						RunSafely (() => Idle?.Invoke ());
					lock (gate) {
						if (queue.Count > 0 || stopRequested)
							continue;
						var wait = TimeSpan.FromMilliseconds (500);
						var now = DateTime.UtcNow;
						foreach (var t in timers)
							if (t.Due - now < wait)
								wait = t.Due - now;
						if (deadline.HasValue) {
							if (now >= deadline.Value)
								break;
							if (deadline.Value - now < wait)
								wait = deadline.Value - now;
						}
						if (wait > TimeSpan.Zero)
							Monitor.Wait (gate, wait);
					}
				}
			} finally {
				running = false;
				stopRequested = false;
			}
		}

		static void RunSafely (Action action)
		{
			try {
				action ();
			} catch (Exception e) {
				// An exception escaping to the run loop ends an app on the device; here it is
				// reported and the loop goes on, so the session stays usable.
				Console.Error.WriteLine ("Unhandled exception on the main loop: " + e);
			}
		}

		sealed class MainLoopSynchronizationContext : SynchronizationContext
		{
			public override void Post (SendOrPostCallback d, object state) => MainLoop.Post (() => d (state));

			public override void Send (SendOrPostCallback d, object state) => MainLoop.Invoke (() => d (state));

			public override SynchronizationContext CreateCopy () => this;
		}
	}
}
