/*
 * Backs the estimated-rewards cell in checkout and reads live checkout state each time one of its
 * computed texts is asked for. EstimatedRewardsForThisOrder appends the order's reward count to a
 * stored prefix. DisclaimerText fills the dollar value of one reward point into a shared template.
 * Neither computed text raises change notifications, so bindings see new checkout state only when
 * they read again.
 */
using System.Collections.Generic;
using System.Drawing;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.DTO;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class EstimatedRewardsCellViewModel : BaseCellViewModel
    {
        string _estimatedRewardsValue;
        private IMvxAsyncCommand _rewardInfoCommand;
        private string _freeShippingAppliedText;
        private const int _rewardsDenominator = 20;

        /// <summary>
        /// Shared checkout state supplied by the constructor. The computed properties dereference
        /// it and its CurrentState without null checks.
        /// </summary>
        IModelState<CheckoutState> _checkoutState;

        public string EstimatedRewardsValue
        {
            get => _estimatedRewardsValue;
            set
            {
                _estimatedRewardsValue = value;
                RaisePropertyChanged(() => EstimatedRewardsValue);
            }
        }

        public IMvxAsyncCommand RewardInfoCommand
        {
            get => _rewardInfoCommand;
            set
            {
                _rewardInfoCommand = value;
                RaisePropertyChanged(() => RewardInfoCommand);

            }
        }

        public string FREEShippingApplied
        {
            get => _freeShippingAppliedText;
            set
            {
                _freeShippingAppliedText = value;
                RaisePropertyChanged(() => FREEShippingApplied);
            }
        }

        public string EstimatedRewardsForThisOrder
        {
            get
            {
                // Recomputed on every read: with the prefix "X" and 40 points this returns "X 40".
                int appliedReward = _checkoutState.CurrentState.CalculateRewardsForOrder();
                return $"{_estimatedRewardsValue} {appliedReward}";
            }
        }

        public string DisclaimerText
        {
            get
            {
                Dictionary<string, string> keywordsMap = new Dictionary<string, string>();

                string disclaimerText = ResourceManagerShared.DoubleBonusRedeemInfoText;

                // Fallback used when the cart has no reward info or when its point value is unset.
                decimal dollarValueOfPointForThisGuy = 0.05M;

                if (_checkoutState.CurrentState.ShoppingCart?.ShoppingCartRewardInfo != null)
                {

                    // When the point value is null, the serialized reward info is logged and the
                    // fallback is kept.
                    if (_checkoutState.CurrentState.ShoppingCart.ShoppingCartRewardInfo.DollarValueOfPoint == null)
                    {

                        Logger.Error($"Warning CC-2444 found dollar value of one reward point was not set broken keywords: {Newtonsoft.Json.JsonConvert.SerializeObject(_checkoutState.CurrentState.ShoppingCart.ShoppingCartRewardInfo)}");

                    }
                    else
                    {
                        dollarValueOfPointForThisGuy = (decimal)_checkoutState.CurrentState.ShoppingCart.ShoppingCartRewardInfo.DollarValueOfPoint;
                    }

                }

                // "C" formats the value as currency in the current culture, so the fallback 0.05
                // becomes "$0.05" under en-US.
                string dollarValueOfPointString = dollarValueOfPointForThisGuy.ToString("C");

                keywordsMap["{REWARDPOINTVALUE}"] = dollarValueOfPointString;

                // The map holds one keyword, so only {REWARDPOINTVALUE} in the template is
                // replaced.
                disclaimerText = ABHTextUtility.ProcessKeywordSubstitution(
                    disclaimerText, keywordsMap);

                return disclaimerText;
            }

        }

        public EstimatedRewardsCellViewModel(IModelState<CheckoutState> _checkoutState, IMvxAsyncCommand rewardInfoCommand, Color bgColor = default(Color)) : base(bgColor)
        {
            this._checkoutState = _checkoutState;
            _rewardInfoCommand = rewardInfoCommand;
        }
    }
}
