/*
 * A base class for list screens. It holds the cell view models, tracks empty and reloading state,
 * routes cell taps and validates entry cells. Pull-to-refresh runs ReloadCommand, which sets
 * IsReloading around the subclass's ReloadDataAsync, and GetFromApi reads that flag to hide the
 * loading indicator during a refresh. A tap goes to the cell's own handler first, then to
 * ItemSelectedAsync. The generic subclasses add MvvmCross parameter and result support.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.SAL;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Runtime.CompilerServices;


namespace Ralmevik.Core.ViewModels
{
    public abstract class BaseListViewModel : BaseViewModel
    {
        private bool _isReloading;
        private bool _isEmpty;

        protected MvxInteraction<ReloadRowsArgs> reloadRequest = new MvxInteraction<ReloadRowsArgs>();
        private IMvxCommand<BaseCellViewModel> _itemSelectedCommand;
        /// <summary>
        /// -1 means no invalid entry field; IsEntryFieldsValid sets it.
        /// </summary>
        private int _errorIndex = -1;

        private Color _tableBackgroundColor = Colors.White;

        public BaseListViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices) { }

        public IMvxInteraction<ReloadRowsArgs> ReloadRequest => reloadRequest;

        ObservableCollection<BaseCellViewModel> _listItems { get; set; }
        public virtual ObservableCollection<BaseCellViewModel> ListItems
        {
            get
            {
                return _listItems;
            }
            set
            {
                _listItems = value;
                RaisePropertyChanged(() => ListItems);
                // IsEmpty is updated only when the whole collection is replaced. Adding or
                // removing items in the current collection leaves it as it was.
                IsEmpty = _listItems == null || !_listItems.Any();
            }
        }

        public bool IsReloading
        {
            get => _isReloading;
            set => SetProperty(ref _isReloading, value);
        }

        public bool IsEmpty
        {
            get => _isEmpty;
            set => SetProperty(ref _isEmpty, value);
        }

        public int ErrorIndex
        {
            get => _errorIndex;
            set => SetProperty(ref _errorIndex, value);
        }

        public Color TableBackgroundColor
        {
            get => _tableBackgroundColor;
            set => SetProperty(ref _tableBackgroundColor, value);
        }

        public virtual IMvxCommand<BaseCellViewModel> ItemSelectedCommand =>
            _itemSelectedCommand ?? (_itemSelectedCommand = new MvxAsyncCommand<BaseCellViewModel>(DoSelectItemAsync));

        /// <summary>
        /// A new command is built on every read, and it can run only while SupportPullRefresh is
        /// true.
        /// </summary>
        public IMvxCommand ReloadCommand => new MvxAsyncCommand(DoReloadDataAsync, () => SupportPullRefresh);

        #region Virtuals

        public virtual string BusyMessage => Strings.Loading;

        public virtual bool SupportPullRefresh => true;

        /// <summary>
        /// With these defaults, taps reach only cells that handle their own selection, and
        /// ItemSelectedAsync is not called.
        /// </summary>
        public virtual bool HandleSelection => false;

        public virtual bool HandleNavigation => true;

        #endregion

        #region Task

        public virtual Task ItemSelectedAsync(BaseCellViewModel item)
        {
            return Task.CompletedTask;
        }

        protected virtual Task ReloadDataAsync()
        {
            return Task.CompletedTask;
        }

        #endregion

        #region Private

        protected virtual Task DoSelectItemAsync(BaseCellViewModel item)
        {
            // The cell's own handler wins only when all four conditions hold. Otherwise the tap
            // falls through to the check below.
            if (HandleNavigation &&
                item is IHandleSelection navigatableCell &&
                navigatableCell.HandleSelection &&
                navigatableCell.OnCellSelected != null)
            {
                return navigatableCell.OnCellSelected();
            }

            // When HandleSelection is false, which is the default, the tap does nothing.
            return HandleSelection
                ? ItemSelectedAsync(item)
                : Task.CompletedTask;
        }

        private async Task DoReloadDataAsync()
        {
            IsReloading = true;

            // If ReloadDataAsync throws, the line below is skipped and IsReloading stays true.
            await ReloadDataAsync();

            IsReloading = false;
        }

        #endregion

        protected override Task GetFromApi(Func<Task> action,
            bool showLoadingIndicator = true,
            Func<UnauthorizedException, Task<bool>> onUnauthorized = null,
            Func<SALException, Task<bool>> onApiError = null,
            Func<Exception, Task<bool>> onUnknownError = null,
            [CallerMemberName] string memberName = "")
        {
            // During a reload the indicator is switched off. A caller's false is never turned into
            // true.
            if (showLoadingIndicator)
            {
                showLoadingIndicator = !IsReloading;
            }
            return base.GetFromApi(action, showLoadingIndicator, onUnauthorized, onApiError, onUnknownError, memberName);
        }

        protected virtual bool GetAllRequiredEntryFieldsAreValid()
        {
            var requiredEntryFields = ListItems.OfType<EntryCellViewModel>().Where(p => p.IsRequiredField);
            return IsEntryFieldsValid(requiredEntryFields);
        }

        protected bool GetAllOptionalEntryFieldsAreValid()
        {
            // An optional cell is checked only when it holds a value, so an empty optional field
            // never fails.
            var optionalEntryFields = ListItems.OfType<EntryCellViewModel>().Where(p => !p.IsRequiredField && !string.IsNullOrEmpty(p.Value));
            return IsEntryFieldsValid(optionalEntryFields);
        }

        /// <summary>
        /// Calls Validate on each given cell and counts down for each valid one, so a count left
        /// above zero means at least one cell failed. An empty sequence gives true. For example,
        /// three cells with one invalid leave the count at 1, so the result is false.
        /// </summary>
        protected bool IsEntryFieldsValid(IEnumerable<EntryCellViewModel> entryCellsToValidate)
        {
            var fields = ListItems.OfType<EntryCellViewModel>().ToList();
            var numberOfOptionalFields = entryCellsToValidate.Count();
            foreach (var entryCellViewModel in entryCellsToValidate)
            {
                entryCellViewModel.Validate();
                if (!entryCellViewModel.IsInvalid)
                {
                    numberOfOptionalFields--;
                }
            }
            var dataIsValid = numberOfOptionalFields == 0;

            if (numberOfOptionalFields != 0)
            {
                // The index counts among all entry cells in ListItems, not among the validated
                // cells or all list items. FindIndex gives -1 if no cell is invalid.
                ErrorIndex = fields.FindIndex(e => e.IsInvalid);
                // SetProperty notifies only on a new value. Resetting the backing field without
                // notification lets the next failure raise a change even when it lands on the same
                // index.
                _errorIndex = -1;
            }
            return dataIsValid;
        }
    }

    public abstract class BaseListViewModel<TParameter> : BaseListViewModel, IMvxViewModel<TParameter>
    {
        protected BaseListViewModel(IAggregatedServices services) : base(services)
        {
        }

        public abstract void Prepare(TParameter parameter);
    }

    public abstract class BaseListViewModel<TParameter, TResult> : BaseListViewModel, IMvxViewModel<TParameter, TResult>
    {
        protected BaseListViewModel(IAggregatedServices services) : base(services)
        {
        }

        public abstract void Prepare(TParameter parameter);

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // When the view closes for good while the result task is still pending, the task is
            // cancelled, so anything awaiting the result sees a cancellation.
            if (viewFinishing && CloseCompletionSource != null
                              && !CloseCompletionSource.Task.IsCompleted
                              && !CloseCompletionSource.Task.IsFaulted)
                CloseCompletionSource?.TrySetCanceled();

            base.ViewDestroy(viewFinishing);
        }

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }
    }
}
