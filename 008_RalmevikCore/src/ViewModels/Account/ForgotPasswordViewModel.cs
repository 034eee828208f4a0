using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Commands;
using System.Collections.ObjectModel;
using Ralmevik.SAL.Salesforce;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.SAL;
using Ralmevik.Core.Tools.Constants;
using NotFoundException = Ralmevik.SAL.NotFoundException;

namespace Ralmevik.Core.ViewModels.Account
{
    /// <summary>
    /// Requests a password-reset e-mail and offers a call to customer care.
    /// </summary>
    public class ForgotPasswordViewModel : BaseListViewModel
    {
        #region Fields
        private readonly EntryCellViewModel _entryCell;
        private MvxAsyncCommand _sendEmailCommand;
        private MvxAsyncCommand _callCustomerServiceCommand;
        private string _customerCareNumber;
        #endregion
        #region Commands

        public MvxAsyncCommand SendEmailCommand =>
          _sendEmailCommand ?? (_sendEmailCommand= new MvxAsyncCommand(DoSendEmailAsync));

        public MvxAsyncCommand CallCustomerServiceCommand =>
           _callCustomerServiceCommand ?? (_callCustomerServiceCommand = new MvxAsyncCommand(DoCallCustomerService));

        public string CustomerCareNumber
        {
            get => _customerCareNumber;
            set => SetProperty(ref _customerCareNumber, value);
        }


        #endregion



        public ForgotPasswordViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
            ViewTitle = Strings.Forgot_Password;
            CustomerCareNumber = Strings.Customer_Care_Phone_Number;
            _entryCell = EntryCellViewModel.EmailCell(Strings.Email, Strings.Email, "EMAIL", $"{Strings.Email} {Strings.is_invalid}");
        }


        /// <summary>
        /// async void because the override returns void; the list is rebuilt on every appearance,
        /// which also restores it after the success message replaced it.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            await InitViewAsync();

        }

        protected virtual Task InitViewAsync()
        {
            var itemsList = new List<BaseCellViewModel>();
            itemsList.Add(new PlainTextCellViewModel(Strings.Please_enter_your_email_address) { Alignment = TextAlignment.Center });
            itemsList.Add(_entryCell);
            itemsList.Add(new ButtonCellViewModel(Strings.Send_Email, SendEmailCommand, ButtonStyle.Primary));
            itemsList.Add(new PlainTextCellViewModel(Strings.forgot_password_disclaimer));
            itemsList.Add(new ButtonCellViewModel(Strings.Customer_Care_Phone_Number, CallCustomerServiceCommand, ButtonStyle.Text));
            ListItems = new ObservableCollection<BaseCellViewModel>(itemsList);

            return Task.CompletedTask;
        }

        private Task DoSendEmailAsync()
        {
            // Validate first so IsInvalid reflects the current input; an invalid e-mail makes no
            // request.
            _entryCell.Validate();

            if (!_entryCell.IsInvalid)
            {
                return GetFromApi(async () =>
                {
                    
                    await AuthenticationService.ForgotPasswordAsync(_entryCell.Value);

                    // Replaces the form with a confirmation, waits 2000 ms so it can be read, then
                    // closes.
                    ListItems.Clear();

                    ListItems.Add(new PlainTextCellViewModel(Strings.Thanks_We_just_sent_you_an_email) { Alignment = TextAlignment.Center });
                    await Task.Delay(2000);
                    await NavigationService.Close(this);
                }, true, null, e => OnApiError(e));
            }

            return Task.CompletedTask;

        }

        /// <summary>
        /// Shows the two not-found cases itself; returns false, which GetFromApi reads as "no
        /// retry", so the same request is not sent and reported again.
        /// </summary>
        private async Task<bool> OnApiError(Exception e)
        {
            var alertConfig = await base.CreateAlertConfig(e);
            if (e is NotFoundException)
            {
                alertConfig.Message = Strings.The_email_address_provided_is_not_registered__Please_create_an_account_;
                alertConfig.Title = Strings.Error;
                await UserDialogs.AlertAsync(alertConfig);
                return false;
            }
            // A 404 carried in a HookStatusException shows the server's status message rather than
            // a fixed string.
            if ((e as HookStatusException)?.Fault.Arguments.StatusCode == 404)
            {
                alertConfig.Message = ((HookStatusException)e).Fault.Arguments.StatusMessage;
                alertConfig.Title = Strings.Oops_Server;
                await UserDialogs.AlertAsync(alertConfig);
                return false;
            }
            return false;
        }

        private Task DoCallCustomerService()
        {
            TrackEvent("Click", AnalyticsHelper.CallCustomerServiceEvent);
            return PhoneCallHelper.MakePhoneCall(Strings.Customer_Care_Phone_Number);
        }
    }
}
