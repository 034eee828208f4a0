using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using MvvmCross;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.Helpers;

namespace Ralmevik.iOS.Views.Checkout
{
    /// <summary>
    /// What the order summary reads beside its view model: the view model under its field name, the
    /// environment's Apple Pay settings, the app's logger, and work run off the main thread.
    /// </summary>
    public partial class OrderSummaryViewController
    {
        private OrderSummaryViewModel _viewModel => ViewModel;

        private readonly LoginManager _loginManager = LoginManager.Shared;

        private ILogger Logger => Mvx.IoCProvider.Resolve<ILogger>();

        private void LogDebug(string message) => Logger.LogDebug(message);

        /// <summary>
        /// Runs the work on a background thread; a failure is logged and reported on the main thread
        /// through the given invoker.
        /// </summary>
        private void ExecuteOnBackground(Action work, Action<Action> invokeOnMainThread)
        {
            Task.Run(work).ContinueWith(t =>
            {
                if (t.Exception != null)
                    invokeOnMainThread(() => Logger.LogError(t.Exception, "OrderSummary background work failed"));
            });
        }
    }
}
