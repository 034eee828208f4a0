/*
 * Shows the details of one perk transaction as a two-cell list and lets the user email the perks
 * team from the disclaimer cell. Prepare stores the transaction in a field, and that field is read
 * each time the view appears. At that point the list is rebuilt with a detail cell and a
 * disclaimer cell, and the detail cell carries a command that opens the reward info dialog.
 * Selecting the disclaimer cell starts an email or, if the device cannot send one, opens the mail
 * app.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.DTO;
using MvvmCross.Commands;
using Plugin.Messaging;
using System;
using Ralmevik.SAL;
using Acr.UserDialogs;
using System.Collections.ObjectModel;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Routing.Presentation;

namespace Ralmevik.Core.ViewModels.Account
{
    public class PerkTransactionDetailListViewModel : BaseListViewModel<PerkTransaction>
    {
        #region Properties/Membervariables

        private PerkTransaction _perkTransaction;
        /// <summary>
        /// Built on first use and then reused, so every tap on the reward info link presents the
        /// same dialog view model.
        /// </summary>
        private readonly Lazy<RewardInfoDialogViewModel> _infoDialogViewModelLazy;
        public override bool HandleSelection => true;
        /// <summary>
        /// Expression-bodied, so each read creates a new command; it is read once per ViewAppeared,
        /// which gives each rebuilt detail cell its own command.
        /// </summary>
        private IMvxAsyncCommand ShowRewardInfoAlert => new MvxAsyncCommand(ShowRewardInfoDilogAsync);

        #endregion Properties/Membervariables

        #region Constructor

        public PerkTransactionDetailListViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
            ViewTitle = Strings.PerksRewardsDetails;

            _infoDialogViewModelLazy =
                 new Lazy<RewardInfoDialogViewModel>(() => new RewardInfoDialogViewModel(NavigationService));
        }

        #endregion Constructor

        #region Actions

        public override void Prepare(PerkTransaction parameter)
        {
            _perkTransaction = parameter;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            // Replaces the whole collection rather than updating it, so the cells show
            // _perkTransaction as set by Prepare each time the view reappears.
            ListItems = new ObservableCollection<BaseCellViewModel>(new List<BaseCellViewModel>
            {
                new PerkTransactionDetailCellViewModel(_perkTransaction, ShowRewardInfoAlert),
                new PerkDetailDisclaimerCellViewModel()
            });
        }

        private Task ShowRewardInfoDilogAsync()
        {
            return NavigationService.ChangePresentation(new ShowDialogPresentationHint(_infoDialogViewModelLazy.Value));
        }

        public override Task ItemSelectedAsync(BaseCellViewModel item)
        {
            if (item is PerkDetailDisclaimerCellViewModel perkDetailDisclaimerCellViewModel)
            {
                var messaging = CrossMessaging.Current.EmailMessenger;

                // When the device cannot send mail directly, it opens the mail app without a
                // prepared message; the analytics event below is tracked in both cases.
                if (messaging.CanSendEmail)
                {
                    var emailBuilder = new EmailMessageBuilder();

                    var email = emailBuilder.To(Strings.PerksRewardsEmail)
                        .Subject(Strings.Message_from_Vellatra_s_Mobile_App)
                        .Build();

                    messaging.SendEmail(email);
                }
                else
                {
                    PlatformService.OpenMailApp();
                }

                TrackEvent("Click", AnalyticsHelper.SendPerksMessageEvent);
            }

            return Task.CompletedTask;
        }

        #endregion Actions
    }
}
