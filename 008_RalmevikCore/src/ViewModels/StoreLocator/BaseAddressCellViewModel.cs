/*
 * Holds the street line, the city/state/postal line and the store name shown in an address row,
 * and raises change notifications through SetProperty. One constructor builds both lines from an
 * address object.
 */
using System.Linq;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.Core.ViewModels.StoreLocator
{
    public class BaseAddressCellViewModel : BaseCellViewModel
    {
        string _addressLine1;
        string _addressLine2;
        string _storeName;

        public BaseAddressCellViewModel()
        {
        }

        /// <summary>
        /// A row showing a subscription's address: street, then city, state and postal code.
        /// </summary>
        public BaseAddressCellViewModel(Ralmevik.DTO.Salesforce.SorAddress address)
        {
            // Null or blank parts are dropped before the join. Address1 "12 Main St" with a blank
            // Address2 gives "12 Main St" with no trailing space, and a null address gives an
            // empty string.
            AddressLine1 = string.Join(" ", new[] { address?.Address1, address?.Address2 }.Where(line => !string.IsNullOrWhiteSpace(line)));
            // With a null address every part is empty, so only the comma and spaces remain.
            AddressLine2 = $"{address?.City}, {address?.StateCode} {address?.PostalCode}";
        }

        public string AddressLine1
        {
            get => _addressLine1;
            set => SetProperty(ref _addressLine1, value);
        }

        public string AddressLine2
        {
            get => _addressLine2;
            set => SetProperty(ref _addressLine2, value);
        }

        public string StoreName
        {
            get => _storeName;
            set => SetProperty(ref _storeName, value);
        }
    }
}
