/*
 * Lists member deals that can be redeemed during checkout and hides any deal whose barcode already
 * matches a coupon code on the basket. The basket comes in through Prepare and must be set before
 * the cells are built. Choosing a deal applies it as a coupon through the basket service and
 * closes the screen with a true result. The list reloads each time the view appears.
 * CloseCompletionSource is cancelled if the view is destroyed while finishing before it completes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Rewards;
using Ralmevik.DTO;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Checkout
{
    public class CheckoutMemberDealsListViewModel : MemberDealListViewModel, IMvxViewModel<Basket, bool>
    {
        public override bool HandleSelection => true;
        /// <summary>
        /// Set by Prepare. GetCellViewModelsAsync reads its BasketId and CouponItems without a null
        /// check.
        /// </summary>
        private Basket _basket;

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }
        
        public CheckoutMemberDealsListViewModel(IAggregatedServices services) : base(services)
        {
            ViewTitle = Strings.RedeemMemberDeals;
        }

        public override Task<List<BaseCellViewModel>> GetCellViewModelsAsync(IPaginationInfo<MemberDeal> response)
        {
            // An empty or null page shows a single no-data cell instead of an empty list.
            if (response.Items == null || !response.Items.Any())
            {
                return Task.FromResult(new List<BaseCellViewModel>{
                    NoDataCellViewModel
                });
            }

            // When CouponItems is null, an empty list is used, so no deal is filtered out.
            var appliedRewards = _basket.CouponItems?.Select(x => x.Code) ?? new List<string>();
            var cells = response.Items
                .Where(x => !appliedRewards.Contains(x.OfferBarcodeNumber))
                .Select(i => new CheckoutMemberDealCellViewModel(i));

            // This also covers the case where every deal is already applied. For example, two
            // deals whose barcodes both appear among the basket codes leave no cells, so the
            // no-data cell is shown.
            if (!cells.Any())
            {
                return Task.FromResult(new List<BaseCellViewModel>{
                    NoDataCellViewModel
                });
            }

            return Task.FromResult(new List<BaseCellViewModel>(cells));
        }

        public override async void ViewAppearing()
        {
            await GetFromApi(async () =>
            {
                await RefreshViewAsync();
            });
        }

        public override Task ItemSelectedAsync(BaseCellViewModel item)
        {
            if (item is CheckoutMemberDealCellViewModel cell)
            {
                return GetFromApi(async () =>
                {
                    await BasketService.ApplyCouponCodeAsync(_basket.BasketId, new CouponItem {
                        Code = cell.Deal.OfferBarcodeNumber,
                        StatusCode = StatusCodeEnum.Applied
                    });
                    
                    // Closes with true only after the coupon call has returned.
                    await NavigationService.Close(this, true);
                }, true, null, e=> HandleApiErrorAsync(e));
            }

            return Task.CompletedTask;
        }

        public void Prepare(Basket parameter)
        {
            _basket = parameter;
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            var completion = CloseCompletionSource;
            // Cancels only when the view is finishing and the task has not yet reached a completed
            // or faulted state. TrySetCanceled also tolerates a result set at the same moment.
            if (viewFinishing && completion != null && !completion.Task.IsCompleted && !completion.Task.IsFaulted)
            {
                completion.TrySetCanceled();
            }

            base.ViewDestroy(viewFinishing);
        }
    }
}
