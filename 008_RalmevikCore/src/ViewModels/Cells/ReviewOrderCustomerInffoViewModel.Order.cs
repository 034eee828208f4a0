using System.Threading.Tasks;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class ReviewOrderCustomerInffoViewModel
    {
        private TaskCompletionSource<object> _presentationClosedTaskCompletionSource;
    }

    /// <summary>The order the review cell reads: another version's name for the checkout basket (its cart).</summary>
    public class CheckoutOrder
    {
        public Basket Cart { get; init; }
    }

    /// <summary>The basket's customer as the review cell reads it: the name split in two, the billing phone.</summary>
    public class CheckoutCustomer
    {
        public CheckoutCustomerProfile DefaultProfile { get; init; }
        public string MobileNumber { get; init; }
    }

    public class CheckoutCustomerProfile
    {
        public string FirstName { get; init; }
        public string LastName { get; init; }
    }

    /// <summary>The pickup details another version kept on the address; the tree's addresses hold none.</summary>
    public class OrderAddressAttributes
    {
        public string AreaName { get; init; }
        public bool sendPickupteamText { get; init; }
        public string additionalpickupFirstName { get; init; }
        public string additionalpickupLastName { get; init; }
    }

    /// <summary>The names the review cell gives the checkout state, basket, shipment and address.</summary>
    public static class ReviewOrderNames
    {
        extension(CheckoutState state)
        {
            public CheckoutOrder Order => new CheckoutOrder { Cart = state.Basket };
        }

        extension(Basket basket)
        {
            public CheckoutCustomer Customer
            {
                get
                {
                    var name = (basket.CustomerInfo?.CustomerName ?? string.Empty).Trim();
                    var space = name.IndexOf(' ');
                    return new CheckoutCustomer
                    {
                        DefaultProfile = new CheckoutCustomerProfile
                        {
                            FirstName = space < 0 ? name : name.Substring(0, space),
                            LastName = space < 0 ? string.Empty : name.Substring(space + 1)
                        },
                        MobileNumber = basket.BillingAddress?.Phone
                    };
                }
            }
        }

        extension(Shipment shipment)
        {
            public bool IsPickupMode => shipment.DeliveryMethod == DeliveryMethod.PickUpAtStore;
        }

        extension(OrderAddress address)
        {
            public OrderAddressAttributes Attributes => null;
            public string Address => address.FullAddress.Trim();
            public string MiddleInitial => string.IsNullOrEmpty(address.SecondName) ? string.Empty : address.SecondName.Substring(0, 1);
            public string Name => address.FullName;
        }
    }
}
