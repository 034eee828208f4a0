using System.Threading.Tasks;

namespace Ralmevik.Core.Interfaces
{
    /// <summary>
    /// Used to observer application lifecycle.
    /// </summary>
    public interface IAppLifecycleObserver
    {
        /// <summary>
        /// Called when the app returns to the foreground; returns a task so observers can do async
        /// work such as refreshing data.
        /// </summary>
        Task OnApplicationForegrounded ();

        /// <summary>
        /// Called when the app moves to the background; the returned task lets callers await the
        /// observer's work.
        /// </summary>
        Task OnApplicationBackgrounded ();
    }
}
