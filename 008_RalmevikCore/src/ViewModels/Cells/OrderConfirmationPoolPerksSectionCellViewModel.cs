/*
 * Fills the rewards section of an order confirmation with one of two fixed sets of texts chosen by
 * isGuestUserRegistered, notifying bound views for each label it sets. When false, the user is
 * asked to confirm their email and the reward labels are cleared. When true, the thank-you line,
 * the rewards explanation and the point total are filled in.
 */
using System;

namespace Ralmevik.Core.ViewModels.Cells;

public class OrderConfirmationPoolPerksSectionCellViewModel : BaseCellViewModel
{
    string _thankYouLabel;
    string _estimatedRewardsEarnedLabel;
    string
        _willApplyThemLabel;
    string _estimatedRewardsMayNotLabel;
    string _rewardsEarnedPointsLabel;
    public string ThankYouLabel
    {
        get => _thankYouLabel;
        set { _thankYouLabel = value; RaisePropertyChanged(() => ThankYouLabel); }
    }

    public string EstimatedRewardsEarnedLabel
    {
        get => _estimatedRewardsEarnedLabel;
        set { _estimatedRewardsEarnedLabel = value; RaisePropertyChanged(() => EstimatedRewardsEarnedLabel); }
    }

    public string WillApplyThemLabel
    {
        get => _willApplyThemLabel;
        set { _willApplyThemLabel = value; RaisePropertyChanged(() => WillApplyThemLabel); }
    }

    public string EstimatedRewardsMayNotLabel
    {
        get => _estimatedRewardsMayNotLabel;
        set { _estimatedRewardsMayNotLabel = value; RaisePropertyChanged(() => EstimatedRewardsMayNotLabel); }
    }

    public string RewardsEarnedPointsLabel
    {
        get => _rewardsEarnedPointsLabel;
        set { _rewardsEarnedPointsLabel = value; RaisePropertyChanged(() => RewardsEarnedPointsLabel); }
    }

    public OrderConfirmationPoolPerksSectionCellViewModel(string name, string estimatedRewardsEarned, bool isGuestUserRegistered, string email = "")
    {

        if (!isGuestUserRegistered)
        {
            // The name is concatenated as given, so a null name reads "You're one step away, !".
            ThankYouLabel = "You're one step away, " + name + "!";
            EstimatedRewardsEarnedLabel = String.Empty;
            // The email sits between break markers and padding spaces; with the default empty
            // email nothing appears between the padding and ", confirm".
            WillApplyThemLabel = "We have sent a confirmation link to" +"</br>" + "  "+ email + ", confirm your email address to" + "</br>" + "  " + "join the Pool Perks  Rewards program.";
            EstimatedRewardsMayNotLabel = String.Empty;
            RewardsEarnedPointsLabel = String.Empty;
            RewardsEarnedPointsLabel = String.Empty;
            return;
        }
        else
        {
            ThankYouLabel = "Thank you, " + name + "!";
            EstimatedRewardsEarnedLabel = "Estimated Rewards Earned:";
            WillApplyThemLabel = "We will apply them to your account after transaction is complete pending any additions or subtractions.";
            EstimatedRewardsMayNotLabel = "This estimate in based on retail pricing only and may not include cleaning kit or club cost.";
            // String concatenation turns a null estimate into " Points", while "120" gives "120
            // Points".
            RewardsEarnedPointsLabel = estimatedRewardsEarned + " Points";

        }
    }
}
