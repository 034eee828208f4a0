using System.Threading.Tasks;
using Ralmevik.Core.ViewModels;

namespace Ralmevik.Core.Tools.Extensions
{
    public static class BusyIndicatorExtensions
    {
        /// <summary>
        /// Keeps the view model busy while the task runs, whatever its outcome.
        /// </summary>
        public static async Task<T> WithBusyIndicator<T>(this Task<T> task, BaseViewModel viewModel)
        {
            viewModel.IsBusy = true;
            try
            {
                return await task;
            }
            finally
            {
                viewModel.IsBusy = false;
            }
        }
    }
}
