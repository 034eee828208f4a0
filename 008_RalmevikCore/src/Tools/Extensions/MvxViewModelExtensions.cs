/*
 * Cancels a view model's close-result task when its view is finishing and no result was set, so
 * callers awaiting that result get a cancellation.
 */
using MvvmCross.ViewModels;
using System.Threading.Tasks;

namespace Ralmevik.Core.Tools.Extensions
{
	public static class MvxViewModelExtensions
	{
		public static void ViewDestroyHandleCompletionSource<T>(this IMvxViewModelResult<T> viewModelResult, bool viewFinishing)
		{
			if (viewFinishing && viewModelResult.CloseCompletionSource != null && !viewModelResult.CloseCompletionSource.Task.IsCompleted &&
				!viewModelResult.CloseCompletionSource.Task.IsFaulted)
			{
				viewModelResult.CloseCompletionSource?.TrySetCanceled();
			}
		}
	}
}
