using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.Services
{
    /// <summary>
    /// Changes one basket line's quantity and delivery schedule through the basket's item update.
    /// </summary>
    public static class BasketItemScheduleExtensions
    {
        /// <summary>
        /// The line is found in the current basket by its item id (or else its product id); it
        /// keeps its delivery method and store.
        /// </summary>
        public static async Task<Basket> UpdateBasketItem(this IBasketService basketService, string basketId, ModifyRequestParameter request)
        {
            var basket = await basketService.GetCurrentBasketAsync();
            var item = basket?.ProductItems?.FirstOrDefault(i => i.ItemId == request.UniqueItemId)
                ?? basket?.ProductItems?.FirstOrDefault(i => i.ProductId == request.PartNumber)
                ?? throw new System.InvalidOperationException("The basket holds no line " + request.UniqueItemId);
            item.Quantity = request.Quantity;
            item.SubscriptionDeliverySchedule = request.SubscriptionDeliverySchedule;
            return await basketService.UpdateItemInBasketAsync(basketId, item, item.DeliveryMethod, item.FromStoreId);
        }
    }
}
