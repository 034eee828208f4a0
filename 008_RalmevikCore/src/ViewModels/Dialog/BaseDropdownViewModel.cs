/*
 * Base for dropdown dialogs that show a list of cells. Subclasses supply the cancel and
 * item-selection actions. The generic subclass adds a typed parameter, a result, and completion of
 * a pending wait when the view is destroyed.
 */
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Dialog
{
    public abstract class BaseDropdownViewModel : BaseDialogViewModel
    {
        private IMvxAsyncCommand _cancelCommand;
        private Color _tableBackgroundColor;
        private ObservableCollection<BaseCellViewModel> _listItems;
        private float _dialogHeight;
        private IMvxCommand<BaseCellViewModel> _itemSelectedCommand;

        protected abstract Task DoCancel();

        protected abstract Task DoSelectItemAsync(BaseCellViewModel item);

        public IMvxAsyncCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new MvxAsyncCommand(DoCancel));
        public Color TableBackgroundColor { get => _tableBackgroundColor; set => SetProperty(ref _tableBackgroundColor, value); }
        public ObservableCollection<BaseCellViewModel> ListItems { get => _listItems; set => SetProperty(ref _listItems, value); }
        public float DialogHeight { get => _dialogHeight; set => SetProperty(ref _dialogHeight, value); }
        /// <summary>
        /// The height grows by 55 per item plus 10, is capped at 653, and then 100 is added. For
        /// example, 4 items give 230 + 100 = 330, 12 items hit the cap of 653 for 753, and an empty
        /// list gives 110. ListItems must be set before this is read.
        /// </summary>
        protected float _estimatedHeight => Math.Min(_listItems.Count * 55 + 10, 653) + 100;

        /// <summary>
        /// The command is synchronous, so the Task returned by DoSelectItemAsync is not awaited and
        /// the command returns before the selection work finishes.
        /// </summary>
        public virtual IMvxCommand<BaseCellViewModel> ItemSelectedCommand => _itemSelectedCommand ?? (_itemSelectedCommand = new MvxCommand<BaseCellViewModel>((item) => DoSelectItemAsync(item)));
    }

    public abstract class BaseDropdownViewModel<TParameter, TResult> : BaseDropdownViewModel, IMvxViewModel<TParameter, TResult>
    {
        public abstract void Prepare(TParameter parameter);

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);

            if (viewFinishing && CloseCompletionSource is not null && !CloseCompletionSource.Task.IsCompleted)
                CloseCompletionSource?.TrySetResult(null);
        }

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }
    }
}
