// Stand-in for MvvmCross.Base (event args, main-thread dispatch), written from the project's callers.
using System;
using System.Threading.Tasks;

namespace MvvmCross.Base
{
    public class MvxValueEventArgs<T> : EventArgs
    {
        public MvxValueEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }

    /// <summary>Runs work on the UI thread; a platform registers its own, else work runs where it is called.</summary>
    public interface IMvxMainThreadAsyncDispatcher
    {
        Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true);
        Task ExecuteOnMainThreadAsync(Func<Task> action, bool maskExceptions = true);
    }

    /// <summary>
    /// Base of the main-thread dispatchers: a platform overrides IsOnMainThread and
    /// RequestMainThreadAction; this default runs the work at once on the calling thread.
    /// </summary>
    public class MvxMainThreadAsyncDispatcher : IMvxMainThreadAsyncDispatcher
    {
        /// <summary>
        /// Always true in this stub, so ExecuteOnMainThreadAsync runs the action at once on the
        /// calling thread, and RequestMainThreadAction does the same. In MvvmCross this class is
        /// abstract, and each platform reports whether the call is on its UI thread and queues work
        /// there.
        /// </summary>
        public virtual bool IsOnMainThread => true;

        public virtual bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            Run(action, maskExceptions);
            return true;
        }

        protected static void Run(Action action, bool maskExceptions)
        {
            if (!maskExceptions)
            {
                action();
                return;
            }

            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"[Mvx] exception masked on main thread: {e}");
            }
        }

        public Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true)
        {
            if (IsOnMainThread)
            {
                Run(action, maskExceptions);
                return Task.CompletedTask;
            }

            var tcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            RequestMainThreadAction(() =>
            {
                try
                {
                    action();
                    tcs.TrySetResult(true);
                }
                catch (Exception e)
                {
                    if (maskExceptions)
                    {
                        Console.Error.WriteLine($"[Mvx] exception masked on main thread: {e}");
                        tcs.TrySetResult(false);
                    }
                    else
                    {
                        tcs.TrySetException(e);
                    }
                }
            }, false);
            return tcs.Task;
        }

        public Task ExecuteOnMainThreadAsync(Func<Task> action, bool maskExceptions = true)
        {
            var tcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            ExecuteOnMainThreadAsync((Action)(async () =>
            {
                try
                {
                    await action();
                    tcs.TrySetResult(true);
                }
                catch (Exception e)
                {
                    if (maskExceptions)
                    {
                        Console.Error.WriteLine($"[Mvx] exception masked on main thread: {e}");
                        tcs.TrySetResult(false);
                    }
                    else
                    {
                        tcs.TrySetException(e);
                    }
                }
            }), maskExceptions);
            return tcs.Task;
        }

        /// <summary>The registered dispatcher, or one that runs work where it is called.</summary>
        public static IMvxMainThreadAsyncDispatcher Current
            => Mvx.IoCProvider.TryResolve<IMvxMainThreadAsyncDispatcher>(out var dispatcher)
                ? dispatcher
                : Inline;

        private static readonly MvxMainThreadAsyncDispatcher Inline = new MvxMainThreadAsyncDispatcher();
    }
}
