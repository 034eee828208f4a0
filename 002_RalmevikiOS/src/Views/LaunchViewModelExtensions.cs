using Ralmevik.Core.ViewModels;

namespace Ralmevik.iOS.Views
{
    public static class LaunchViewModelExtensions
    {
        /// <summary>
        /// The launch view model waits on AnimationSource before it moves on; the launch screen
        /// completes it once its fade-in has run.
        /// </summary>
        public static void LaunchAfterAnimation(this LaunchViewModel viewModel)
            => viewModel.AnimationSource.TrySetResult(true);
    }
}
