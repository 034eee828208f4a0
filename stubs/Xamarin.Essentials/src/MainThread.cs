// Stand-in for Xamarin.Essentials.MainThread: the main thread is the first thread seen here with a
// SynchronizationContext (the platform stand-in's main loop; Platform.Init also records it). Work
// for it is posted to that context, or runs inline when called on it or when no loop is known.
using System;
using System.Threading;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        static SynchronizationContext _context;
        static int _threadId = -1;

        internal static void Capture()
        {
            var current = SynchronizationContext.Current;
            if (_context == null && current != null)
            {
                _context = current;
                _threadId = Environment.CurrentManagedThreadId;
            }
        }

        internal static bool IsMainThread
        {
            get
            {
                Capture();
                return _context == null || Environment.CurrentManagedThreadId == _threadId;
            }
        }

        public static void BeginInvokeOnMainThread(Action action)
        {
            if (IsMainThread)
                action();
            else
                _context.Post(_ => action(), null);
        }
    }
}
