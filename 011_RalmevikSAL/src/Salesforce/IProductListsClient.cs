/*
 * Reads public product lists: search by owner, one list by id, its items, or one item. All methods
 * are cancellable, and the expand lists ask for extra data in the response.
 */
namespace Ralmevik.SAL.Salesforce
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Ralmevik.DTO.Salesforce;

    public interface IProductListsClient
    {
        /// <summary>
        /// Email, first name and last name are all optional and default to null, so any subset can
        /// be used to find lists.
        /// </summary>
        Task<PublicProductListResult> GetProductListsAsync(string email = default(string), string firstname = default(string), string lastname = default(string), CancellationToken token = default(CancellationToken));

        Task<PublicProductList> GetProductListsByIdAsync(string id, List<string> expand = default(List<string>), CancellationToken token = default(CancellationToken));

        Task<PublicProductListItemResult> GetProductListItemsAsync(string listId, List<string> expand = default(List<string>), CancellationToken token = default(CancellationToken));

        /// <summary>
        /// An item is addressed by both its list id and its item id.
        /// </summary>
        Task<PublicProductListItem> GetProductListsItemsByItemIdAsync(string listId, string itemId, List<string> expand = default(List<string>), CancellationToken token = default(CancellationToken));
    }
}
