/*
 * Shows a fixed load-failure message with a retry command that runs the function given at
 * construction.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PageFetchErrorCellViewModel : BaseCellViewModel
    {
        #region Properties

        private IMvxAsyncCommand _retryCommand;
        private Func<Task> _retryFunc;
        /// <summary>
        /// Built on first read, which captures the function supplied to the constructor; subclasses
        /// may replace this getter.
        /// </summary>
        public virtual IMvxAsyncCommand RetryCommand => _retryCommand = _retryCommand ?? new MvxAsyncCommand(_retryFunc);

        public string FetchError => Strings.Failed_to_load_more_items;
        #endregion

        #region Constructors

        public PageFetchErrorCellViewModel(Func<Task> retryFunc)
        {
            _retryFunc = retryFunc;
        }

        #endregion
    }
}
