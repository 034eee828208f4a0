/*
 * Backs the pool perks sign-up cell shown to guest users on the order confirmation screen. Every
 * label, the password text and the button style are plain notifying properties that the caller
 * fills in after construction. The join command wraps TryJoinPool, from another part of this
 * partial class, and logs anything it throws instead of passing it on. The cell also keeps a
 * reference to the order confirmation view model it was built for.
 */
using System;
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.DTO.Salesforce;
using HtmlAgilityPack;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.DTO.Responses;
using MvvmCross;

namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class GuestUserPoolPerksCellViewModel : BaseCellViewModel
    {

        /// <summary>
        /// Set once by the constructor; this part of the class only stores it.
        /// </summary>
        CheckoutOrderConfirmationViewModel _checkoutOrderConfirmationViewModel;

        string _dontMissoutLabel;
        string _rewardPointsLabel;
        string _inRewardsLabel;
        string _descriptionLabel;
        string _enterPasswordLabel;
        /// <summary>
        /// Exposed through PasswordText, whose setter stores whatever it is given, including null,
        /// and always raises a change.
        /// </summary>
        string _passwordText;
        string _poolPerksPasswordMessage;
        string _joinFreeButtonTitle;
        string _estimateRewardsLabel;
        ButtonStyle _applyButtonStyle;
        /// <summary>
        /// Both enabled flags start true from the constructor, and nothing in this part of the
        /// class turns them off.
        /// </summary>
        bool _isEnabledJoinFreeButton;
        bool isEnabled;

        public string DontMissoutLabel
        {
            get => _dontMissoutLabel;
            set
            {
                _dontMissoutLabel = value;
                RaisePropertyChanged(() => DontMissoutLabel);
            }
        }

        public string RewardPointsLabel
        {
            get => _rewardPointsLabel;
            set
            {
                _rewardPointsLabel = value;
                RaisePropertyChanged(() => RewardPointsLabel);
            }
        }

        public string InRewardsLabel
        {
            get => _inRewardsLabel;
            set
            {
                _inRewardsLabel = value;
                RaisePropertyChanged(() => InRewardsLabel);
            }
        }

        public string DescriptionLabel
        {
            get => _descriptionLabel;
            set
            {
                _descriptionLabel = value;
                RaisePropertyChanged(() => DescriptionLabel);
            }
        }

        public string EnterPasswordLabel
        {
            get => _enterPasswordLabel;
            set
            {
                _enterPasswordLabel = value;
                RaisePropertyChanged(() => EnterPasswordLabel);
            }
        }

        public string PasswordText
        {
            get => _passwordText;
            set
            {
                _passwordText = value;
                RaisePropertyChanged(() => PasswordText);
            }
        }

        public string PoolPerksPasswordMessage
        {
            get => _poolPerksPasswordMessage;
            set
            {
                _poolPerksPasswordMessage = value;
                RaisePropertyChanged(() => PoolPerksPasswordMessage);
            }
        }

        public string JoinFreeButtonTitle
        {
            get => _joinFreeButtonTitle;
            set
            {
                _joinFreeButtonTitle = value;
                RaisePropertyChanged(() => JoinFreeButtonTitle);
            }
        }

        public string EstimateRewardsLabel
        {
            get => _estimateRewardsLabel;
            set
            {
                _estimateRewardsLabel = value;
                RaisePropertyChanged(() => EstimateRewardsLabel);
            }
        }

        public ButtonStyle ApplyButtonStyle
        {
            get => _applyButtonStyle;
            set
            {
                _applyButtonStyle = value;
                RaisePropertyChanged(() => ApplyButtonStyle);
            }
        }

        public bool IsEnabledJoinFreeButton
        {
            get => _isEnabledJoinFreeButton;
            set
            {
                _isEnabledJoinFreeButton = value;
                RaisePropertyChanged(() => IsEnabledJoinFreeButton);
            }
        }

        public bool IsEnabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                RaisePropertyChanged(() => IsEnabled);
            }
        }

        public GuestUserPoolPerksCellViewModel(string rewardPoints,
                                               CheckoutOrderConfirmationViewModel checkoutOrderConfirmationViewModel)
        {
            // Goes through the setters, so both enabled flags raise change notifications even
            // during construction. All label fields stay null until a caller sets them.
            IsEnabled = true;
            IsEnabledJoinFreeButton = true;
            _checkoutOrderConfirmationViewModel = checkoutOrderConfirmationViewModel;
        }

        private IMvxAsyncCommand _joinNowButtonCommand;
        public IMvxAsyncCommand JoinNowButtonCommand
        {
            // Created on the first read and reused afterwards, so every binding shares one command
            // instance and its running state.
            get => _joinNowButtonCommand ?? (_joinNowButtonCommand = new MvxAsyncCommand(async () =>
            {
                try
                {
                    await TryJoinPool();
                }
                catch (Exception e)
                {
                    // Only the stack trace is logged, not the exception message. The error is not
                    // rethrown, so the command completes normally after a failure.
                    Logger.Error("Error Occured while joining now::" + e.StackTrace);
                }
            }));
        }
    }
}
