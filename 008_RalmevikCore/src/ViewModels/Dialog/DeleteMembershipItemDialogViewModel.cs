/*
 * Confirmation dialog for removing a membership item. RemoveCommand awaits the removal callback
 * and then closes the dialog, while OnClosedCommand closes it without removing anything.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Dialog
{
    public class DeleteMembershipItemDialogViewModel : BaseDialogViewModel
    {
        private readonly IAnalyticsService _analyticsService;

        private IMvxAsyncCommand _removeCommand;
        public IMvxAsyncCommand RemoveCommand => _removeCommand ?? (_removeCommand = new MvxAsyncCommand(async () =>
        {
            // The dialog closes only after the callback completes. An exception from the callback
            // skips the close.
            await _removeItemCallback();
            await CloseAsync(this);
        }));

        private IMvxAsyncCommand _onClosedCommand;
        public IMvxAsyncCommand OnClosedCommand => _onClosedCommand ??
            (_onClosedCommand = new MvxAsyncCommand(async () => await CloseAsync(this)));

        private readonly Func<Task> _removeItemCallback;
    }
}
