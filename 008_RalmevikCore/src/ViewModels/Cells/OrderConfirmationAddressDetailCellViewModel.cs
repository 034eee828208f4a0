/*
 * Fills the shared confirmation detail layout from an order address, with no image. Only
 * ShipToAddress gets the shipped-to title; every other delivery method gets the store pickup
 * title.
 */
using Ralmevik.Core.Tools;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class OrderConfirmationAddressDetailCellViewModel : OrderConfirmationDetailCellViewModel
    {
        public OrderConfirmationAddressDetailCellViewModel(OrderAddress orderAddress, DeliveryMethod deliveryMethod) : base(false)
        {
            Title = deliveryMethod == DeliveryMethod.ShipToAddress ? Strings.ShippedTo : Strings.StorePickup;
            Line1 = orderAddress.FullName;
            Line2 = orderAddress.FullAddress;
            Line3 = orderAddress.CityStateZipString;
        }

        /// <summary>
        /// Sets a bottom radius of 10; nothing here resets it.
        /// </summary>
        public void SetHasRoundBottom()
        {
            RoundBottom = 10;
        }
    }
}
