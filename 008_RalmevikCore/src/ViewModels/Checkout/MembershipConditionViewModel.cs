/*
 * Presents membership terms and closes with a boolean: true when they are accepted and false when
 * they are dismissed. UpdateClickCommand and DismissConditionsCommand are created on first read
 * and close through the navigation service. ShowAlertCommand asks for confirmation first and runs
 * the accept command only on a yes. GoToMoreInfo opens WebPageUrl, or the app configuration's base
 * URL when that is null. ViewDestroy cancels a close source that is still pending.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.ViewModels;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Routing.Presentation;

namespace Ralmevik.Core.ViewModels.Checkout
{
    /// <summary>
    /// The result type is bool, matching the true and false passed to NavigationService.Close.
    /// </summary>
    public class MembershipConditionViewModel : BaseViewModel, IMvxViewModelResult<bool>
    {
        IMvxAsyncCommand<Tuple<string, bool>> _checkBoxClickCommand;

        public MembershipConditionViewModel(IAggregatedServices services) : base(services)
        {
        }

        IMvxAsyncCommand _okCommand;
        IMvxAsyncCommand _cancelCommand;
        ButtonStyle _applyButtonStyle;
        ButtonStyle _applyPButtonStyle;
        IMvxAsyncCommand<string> _openUrl;
        /// <summary>
        /// Uses the Text style when Strings.Cancel matches "OK" by EqualsIc; otherwise it uses the
        /// bindable ApplyButtonStyle. OKButtonStyle below follows the same rule for Strings.OK.
        /// </summary>
        public ButtonStyle CancelButtonStyle => Strings.Cancel.EqualsIc("OK")? ButtonStyle.Text : ApplyButtonStyle;
        public ButtonStyle OKButtonStyle => Strings.OK.EqualsIc("OK") ? ButtonStyle.Text : ApplyButtonStyle;
        public IMvxAsyncCommand<Tuple<string, bool>> CheckBoxClickCommand => _checkBoxClickCommand;
        public IMvxAsyncCommand OkCommand => _okCommand;
        public IMvxAsyncCommand CancelCommand => _cancelCommand;
        public ButtonStyle ApplyButtonStyle { get => _applyButtonStyle; set => SetProperty(ref _applyButtonStyle, value); }
        public ButtonStyle ApplyPButtonStyle { get => _applyPButtonStyle; set => SetProperty(ref _applyPButtonStyle, value); }

        public IMvxAsyncCommand<string> OpenUrl => _openUrl;
        public string WebPageUrl { get; }
        System.Collections.Generic.Dictionary<string, bool> _acceptanceList;
        TaskCompletionSource<object> _completionSource;
        public TaskCompletionSource<object> CloseCompletionSource { get => _completionSource; set => _completionSource = value; }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Skipped when the source has already finished in any way, so a result or cancel
            // already delivered is not overwritten.
            if (_completionSource != null &&
                _completionSource.Task.Status != TaskStatus.RanToCompletion &&
                _completionSource.Task.Status != TaskStatus.Faulted &&
                _completionSource.Task.Status != TaskStatus.Canceled)
                _completionSource.TrySetCanceled();
            base.ViewDestroy(viewFinishing);
        }

        // What its terms screen binds and calls.
        public Enumerations.MembershipConditionType Condition { get; set; }

        /// <summary>
        /// Backing fields for the commands below; each is filled by ??= on first read, so every
        /// later read returns the same instance.
        /// </summary>
        IMvxAsyncCommand _updateClickCommand;
        IMvxAsyncCommand _dismissConditionsCommand;
        IMvxAsyncCommand<Tuple<string, bool>> _showAlertCommand;

        /// <summary>Accepts the terms: the screen closes with true.</summary>
        public IMvxAsyncCommand UpdateClickCommand => _updateClickCommand ??= new MvxAsyncCommand(() => NavigationService.Close(this, true));

        /// <summary>Leaves the terms unaccepted: the screen closes with false.</summary>
        public IMvxAsyncCommand DismissConditionsCommand => _dismissConditionsCommand ??= new MvxAsyncCommand(() => NavigationService.Close(this, false));

        /// <summary>Asks the shopper to accept the terms shown; yes accepts them.</summary>
        public IMvxAsyncCommand<Tuple<string, bool>> ShowAlertCommand => _showAlertCommand ??= new MvxAsyncCommand<Tuple<string, bool>>(async _ =>
        {
            // The tuple argument is ignored and only the dialog's answer matters; a no leaves the
            // screen open with no result.
            if (await UserDialogs.ConfirmAsync("Please read the terms below. Do you accept them?", null, Strings.OK, Strings.Cancel))
                await UpdateClickCommand.ExecuteAsync();
        });

        /// <summary>Opens the terms page in the browser.</summary>
        public void GoToMoreInfo() => OpenUrlHelper.OpenUrlInAppAsync(WebPageUrl ?? global::Ralmevik.AppConfig.Environment.BaseSalesforceUrl.ToString());

        /// <summary>
        /// Shows the generic error text as an alert.
        /// </summary>
        public void ShowFAQError() => UserDialogs.Alert(Strings.Something_Went_Wrong);
    }
}
