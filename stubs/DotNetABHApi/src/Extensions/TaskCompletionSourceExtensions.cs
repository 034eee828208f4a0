// Stand-in for DotNetABHApi.Extensions' task helpers, written from the screens that call them.
using System.Threading.Tasks;

namespace DotNetABHApi.Extensions
{
    public static class TaskCompletionSourceExtensions
    {
        /// <summary>
        /// Completes the source with the result unless it is already complete; the waiting caller
        /// resumes on its own, so the returned task is already done.
        /// </summary>
        public static Task TrySetResultAsync<T>(this TaskCompletionSource<T> source, T result)
        {
            source.TrySetResult(result);
            return Task.CompletedTask;
        }
    }
}
