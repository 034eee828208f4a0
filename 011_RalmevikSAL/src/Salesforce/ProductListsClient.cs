/*
 * Reads public product lists and their items from the ProductList endpoint with GET requests
 * through the inherited RequestDataAsync. Each method builds a new query dictionary. The by-id
 * methods pass the list id, the items segment and the item id as path segments, in that order, so
 * one endpoint serves the list search, a single list, a list's items and a single item. The class
 * keeps no fields of its own beyond what the base constructor receives.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Clients;
using Ralmevik.SAL.Exceptions;
using Ralmevik.SAL.Extensions;
using Ralmevik.SAL.Interfaces;

namespace Ralmevik.SAL.Salesforce
{
    public class ProductListsClient : SalesforceClient, IProductListsClient
    {
        #region Query Parameter Constants

        /// <summary>
        /// Key for the optional expand list; the three by-id methods pass it to
        /// AppendToQueryParameters together with the caller's list.
        /// </summary>
        private const string Expand = "expand";

        // Public Product List(s) Query Params
        private const string Email = "email";
        private const string Firstname = "firstname";
        private const string Lastname = "lastname";

        #endregion

        #region Path Segment Constants

        // Public Product List(s) Item Path Segment
        private const string ItemsSegments = "items";

        #endregion

        public ProductListsClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage,
            IConnectionStatusProvider connectionStatusProvider) : base(configuration, secureStorage,
            connectionStatusProvider)
        {
            // Empty
        }

        public Task<PublicProductListResult> GetProductListsAsync(string email = null, string firstname = null, 
            string lastname = null, CancellationToken token = default)
        {
            // All three search keys are added even when their arguments are null, so this
            // dictionary always holds three entries; RequestDataAsync decides what a null value
            // turns into.
            var query = new Dictionary<string, string>
            {
                {Email, email}, 
                {Firstname, firstname}, 
                {Lastname, lastname}
            };

            return RequestDataAsync<PublicProductListResult>(EndpointDefinitions.ProductList, HttpMethod.Get,
                queryParams: query, token: token);
        }

        public Task<PublicProductList> GetProductListsByIdAsync(string id, List<string> expand = null, CancellationToken token = default)
        {
            var query = new Dictionary<string, string>();

            query.AppendToQueryParameters(Expand, expand);

            return RequestDataAsync<PublicProductList>(EndpointDefinitions.ProductList, HttpMethod.Get, new[] { id },
                query, token: token);
        }

        public Task<PublicProductListItemResult> GetProductListItemsAsync(string listId, List<string>? expand = null, 
            CancellationToken token = default)
        {
            var query = new Dictionary<string, string>();

            query.AppendToQueryParameters(Expand, expand);

            // The list id comes first and the items segment second, which addresses all items
            // under one list; GetProductListsItemsByItemIdAsync adds itemId as a third segment to
            // address a single item.
            return RequestDataAsync<PublicProductListItemResult>(EndpointDefinitions.ProductList, HttpMethod.Get,
                new[] { listId, ItemsSegments }, query, token: token);
        }

        public Task<PublicProductListItem> GetProductListsItemsByItemIdAsync(string listId, string itemId, 
            List<string>? expand = null, CancellationToken token = default)
        {
            var query = new Dictionary<string, string>();

            query.AppendToQueryParameters(Expand, expand);

            return RequestDataAsync<PublicProductListItem>(EndpointDefinitions.ProductList, HttpMethod.Get,
                new[] { listId, ItemsSegments, itemId }, query, token: token);
        }
    }
}
