/*
 * Shows a rewards information dialog with a fixed image, a "Got it" dismiss title and three
 * read-only texts explaining how spending converts into rewards.
 */
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Dialog
{
    public class RewardInfoDialogViewModel : BaseDialogViewModel
    {
        public RewardInfoDialogViewModel(IMvxNavigationService navigationService) : base(navigationService)
        {
            ImageSource = "img_rewardsbox";

            DismissButtonTitle = Strings.Got_it;

        }

        /// <summary>
        /// These come straight from the string resources and never change, so they raise no change
        /// notifications.
        /// </summary>
        public string DollarsSpent => Strings.TwentyDollarSpent;
        public string EqualsText => Strings.EqualsOneDollarPerksReward;
        public string UseYourRewards => Strings.UseYourPerksRewards;
    }
}
