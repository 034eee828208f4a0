/*
 * Provides action and web request timing types whose shown methods do nothing, so callers can hold
 * an object that records and sends nothing.
 */
using System.Runtime.CompilerServices;

namespace Prisatix.MAUI
{
    public partial class NullAction : IAction
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NullAction()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LeaveAction()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Cancel()
        {

        }
    }

    public partial class NullRootAction : NullAction, IRootAction
    {
        /// <summary>
        /// Adds the root role to NullAction; its constructor, like the base one, does no work.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NullRootAction()
        {

        }
    }

    /// <summary>
    /// Every method here has an empty body, so starting or stopping timing with any arguments, null
    /// included, has no effect.
    /// </summary>
    public class NullWebRequestTiming : IWebRequestTiming
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NullWebRequestTiming()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartWebRequestTiming()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopWebRequestTiming()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopWebRequestTiming(string url, int statusCode, string respPhrase)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopWebRequestTiming(string url, int statusCode, string respPhrase, long requestSize, long responseSize)
        {

        }
    }
}
