namespace Ralmevik.SAL.Salesforce
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Ralmevik.DTO.Salesforce;

    /// <summary>
    /// Category lookups. An explicit locale takes precedence over the locale header.
    /// </summary>
    public interface ICategoriesClient
    {
        /// <summary>
        /// Get Categories
        /// </summary>
        /// <remarks>
        /// Returns the available categories associated with the site.
        /// </remarks>
        /// <param name="levels">Number of sub levels to be returned.</param>
        /// <param name="locale">The display language for texts if applicable. Typically passed to the server using an HTTP header. When passed explicitly via this parameter the parameter takes precedence over the passed HTTP header.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="CategoriesResult"/>.</returns>
        Task<CategoriesResult> GetCategories(int? levels = default(int?), string locale = default(string), CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get Category
        /// </summary>
        /// <remarks>
        /// Returns the representation of a category.
        /// </remarks>
        /// <param name="categoryId">The category identifier.</param>
        /// <param name="levels">Number of sub levels to be returned.</param>
        /// <param name="locale">The display language for texts if applicable. Typically passed to the server using an HTTP header. When passed explicitly via this parameter the parameter takes precedence over the passed HTTP header.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Category"/>.</returns>
        Task<Category> GetCategoriesByIdAsync(string categoryId, int? levels = default(int?), string locale = default(string), CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get Categories By Ids
        /// </summary>
        /// <remarks>
        /// This method returns a category list object containing all the categories specified by the given IDs. IDs that do not refer to any category are ignored.
        /// </remarks>
        /// <param name="categoriesIds"></param>
        /// <param name="levels">Number of sub levels to be returned.</param>
        /// <param name="locale">The display language for texts if applicable. Typically passed to the server using an HTTP header. When passed explicitly via this parameter the parameter takes precedence over the passed HTTP header.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="CategoryResult"/>.</returns>
        Task<CategoryResult> GetCategoriesByIdsAsync(List<string> categoriesIds, int? levels = default(int?), string locale = default(string), CancellationToken token = default(CancellationToken));
    }
}
