/*
 * Lists the user's rewards during checkout and toggles each one as a coupon on the basket passed
 * in through Prepare. Cells are built by matching each reward's barcode number against the
 * basket's coupon codes, so a reward already applied shows as selected. Tapping a cell applies or
 * removes that coupon through the basket service, keeps the returned basket and rebuilds the list.
 * When the view finishes, a pending close completion source is cancelled.
 */
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Rewards;
using Ralmevik.DTO;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using System;

namespace Ralmevik.Core.ViewModels.Checkout
{
    public class CheckoutRewardsListViewModel : AccountRewardListViewModel, IMvxViewModel<Basket, bool>
    {
        /// <summary>
        /// Set by Prepare and replaced after each apply or remove call; list building reads it, so
        /// Prepare must run before the list loads.
        /// </summary>
        private Basket _basket;

        public override bool HandleSelection => true;

        public CheckoutRewardsListViewModel(IAggregatedServices services) : base(services)
        {
            ViewTitle = Strings.RedeemPerksRewards;
        }

        public override async Task<List<BaseCellViewModel>> GetCellViewModelsAsync(IPaginationInfo<Reward> response)
        {
            if (response.Items?.Any() != true)
                return new List<BaseCellViewModel> { NoDataCellViewModel };

            // A basket with no coupon list yields an empty code set, so every reward then shows as
            // unselected.
            var couponCodes = _basket.CouponItems?.Select(x => x.Code) ?? new List<string>();

            if (response.Items?.Any() == true)
            {
                var rewards = new List<CheckoutRewardsCellViewModel>();

                foreach (var item in response.Items)
                {
                    // A reward whose barcode number equals a basket coupon code gets that coupon
                    // item and a selected flag of true; any other reward gets null and false.
                    rewards.Add(new CheckoutRewardsCellViewModel(item, _basket.CouponItems?.FirstOrDefault(x => x.Code == item.RewardsBarcodeNumber), couponCodes.Contains(item.RewardsBarcodeNumber)));
                }

                return new List<BaseCellViewModel>(rewards);
            }
            return new List<BaseCellViewModel> { NoDataCellViewModel };
        }

        public override async void ViewAppearing()
        {
            await GetFromApi(async () => { await RefreshViewAsync(); });
        }

        public override Task ItemSelectedAsync(BaseCellViewModel item)
        {
            if (item is CheckoutRewardsCellViewModel cell && !cell.IsSelected)
            {
                return GetFromApi(async () =>
                {
                    var updatedBasket = await BasketService.ApplyCouponCodeAsync(_basket.BasketId, new CouponItem { Code = cell.Reward.RewardsBarcodeNumber, StatusCode = StatusCodeEnum.Applied });
                    // The returned basket replaces the stored one, so the refresh below marks
                    // selection from the new coupon set.
                    _basket = updatedBasket;

                    await RefreshViewAsync();
                }, onApiError: HandleApiErrorAsync);
            }
            else if (item is CheckoutRewardsCellViewModel selectedCell && selectedCell.IsSelected)
            {
                return GetFromApi(async () =>
                {
                    // Removal passes the coupon item that was matched when the cell was built.
                    var updatedBasket = await BasketService.RemoveCouponCodeAsync(_basket.BasketId, selectedCell.Item);
                    _basket = updatedBasket;

                    await RefreshViewAsync();
                }, onApiError: HandleApiErrorAsync);
            }
            return Task.CompletedTask;
        }

        public void Prepare(Basket parameter)
        {
            _basket = parameter;
        }

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
            {
                CloseCompletionSource?.TrySetCanceled();
            }

            base.ViewDestroy(viewFinishing);
        }
    }
}
