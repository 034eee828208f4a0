/*
 * Shows one reward as a multi-select checkout row. It keeps the reward and its coupon item for the
 * owner to read.
 */
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class CheckoutRewardsCellViewModel : RewardListCellViewModel
    {
        public readonly DTO.Reward Reward;
        public readonly CouponItem Item;

        public override bool HandleSelection => false;
        public override bool IsMultiSelect => true;

        /// <summary>
        /// Whether UsedDate has a value is passed on as the used flag. The selection state starts
        /// from isSelected.
        /// </summary>
        public CheckoutRewardsCellViewModel(DTO.Reward reward, CouponItem item, bool isSelected) : base(reward.Title, reward.Date, reward.ExpirationDate, reward.UsedDate.HasValue, null)
        {
            ChevronVisible = false;
            Reward = reward;
            IsSelected = isSelected;
            Item = item;
        }
    }
}
