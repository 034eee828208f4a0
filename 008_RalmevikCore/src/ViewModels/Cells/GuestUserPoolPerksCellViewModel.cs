using System;
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Core.ViewModels.Signup;
using Ralmevik.DTO.Salesforce;
using Ralmevik.Core.ViewModels.UserProfile;
using Ralmevik.Core.Exceptions;
using HtmlAgilityPack;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.ResourceManger;
using Ralmevik.DTO.Responses;
using MvvmCross;
using Ralmevik.Core.ViewModels.PoolProfile;

namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class GuestUserPoolPerksCellViewModel : BaseCellViewModel
    {

        CheckoutOrderConfirmationViewModel _checkoutOrderConfirmationViewModel;

        string _dontMissoutLabel;
        string _rewardPointsLabel;
        string _inRewardsLabel;
        string _descriptionLabel;
        string _enterPasswordLabel;
        string _passwordText;
        string _poolPerksPasswordMessage;
        string _joinFreeButtonTitle;
        string _estimateRewardsLabel;
        ButtonStyle _applyButtonStyle;
        bool _isEnabledJoinFreeButton;
        bool isEnabled;

        public string DontMissoutLabel
        {
            set
            {
                _dontMissoutLabel = value;
                RaisePropertyChanged(() => DontMissoutLabel);
            }
        }

        public string RewardPointsLabel
        {
            set
            {
                _rewardPointsLabel = value;
                RaisePropertyChanged(() => RewardPointsLabel);
            }
        }

        public string InRewardsLabel
        {
            set
            {
                _inRewardsLabel = value;
                RaisePropertyChanged(() => InRewardsLabel);
            }
        }

        public string DescriptionLabel
        {
            set
            {
                _descriptionLabel = value;
                RaisePropertyChanged(() => DescriptionLabel);
            }
        }

        public string EnterPasswordLabel
        {
            set
            {
                _enterPasswordLabel = value;
                RaisePropertyChanged(() => EnterPasswordLabel);
            }
        }

        public string PasswordText
        {
            set
            {
                _passwordText = value;
                RaisePropertyChanged(() => PasswordText);
            }
        }

        public string PoolPerksPasswordMessage
        {
            set
            {
                _poolPerksPasswordMessage = value;
                RaisePropertyChanged(() => PoolPerksPasswordMessage);
            }
        }

        public string JoinFreeButtonTitle
        {
            set
            {
                _joinFreeButtonTitle = value;
                RaisePropertyChanged(() => JoinFreeButtonTitle);
            }
        }

        public string EstimateRewardsLabel
        {
            set
            {
                _estimateRewardsLabel = value;
                RaisePropertyChanged(() => EstimateRewardsLabel);
            }
        }

        public ButtonStyle ApplyButtonStyle
        {
            set
            {
                _applyButtonStyle = value;
                RaisePropertyChanged(() => ApplyButtonStyle);
            }
        }

        public bool IsEnabledJoinFreeButton
        {
            set
            {
                _isEnabledJoinFreeButton = value;
                RaisePropertyChanged(() => IsEnabledJoinFreeButton);
            }
        }

        public bool IsEnabled
        {
            set
            {
                isEnabled = value;
                RaisePropertyChanged(() => IsEnabled);
            }
        }

        public GuestUserPoolPerksCellViewModel(string rewardPoints,
                                               CheckoutOrderConfirmationViewModel checkoutOrderConfirmationViewModel)
        {
            IsEnabled = true;
            IsEnabledJoinFreeButton = true;
            _checkoutOrderConfirmationViewModel = checkoutOrderConfirmationViewModel;
        }

        private IMvxAsyncCommand _joinNowButtonCommand;
        public IMvxAsyncCommand JoinNowButtonCommand
        {
            get => _joinNowButtonCommand ?? (_joinNowButtonCommand = new MvxAsyncCommand(async () =>
            {
                try
                {
                    await TryJoinPool();
                }
                catch (Exception e)
                {
                    Logger.Error("Error Occured while joining now::" + e.StackTrace);
                }
            }));
        }
    }
}
