/*
 * Turns MvvmCross interactions into awaitable tasks. Each method raises the interaction with a
 * callback that completes a TaskCompletionSource, so the caller resumes only when the view invokes
 * that callback.
 */
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Helpers;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.Tools.Extensions
{
	public static class MvxInteractionExtensions
	{
		public static Task ToggleAsync(this MvxInteraction<ToggleAnimation> mvxInteraction, bool toggle)
		{
			var taskCompletionSource = new TaskCompletionSource<bool>();

			// If no view handles the interaction, or the handler never calls back, the returned
			// task never completes.
			mvxInteraction.Raise(
				new ToggleAnimation(() => taskCompletionSource.TrySetResult(true), toggle));

			return taskCompletionSource.Task;
		}

		public static Task<DevicePaymentToken> PerformPlatformAuthorizationAsync(this MvxInteraction<PlatformPaymentAuthorizationArgs> mvxInteraction)
		{
			var taskCompletionSource = new TaskCompletionSource<DevicePaymentToken>();

			mvxInteraction.Raise(
				new PlatformPaymentAuthorizationArgs(token => taskCompletionSource.TrySetResult(token)));

			return taskCompletionSource.Task;
		}
	}
}
