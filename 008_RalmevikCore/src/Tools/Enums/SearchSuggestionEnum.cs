/*
 * Kinds of search suggestion: product, category, brand, text or filter.
 */
namespace Ralmevik.Core.Tools.Enums
{
    public enum SearchSuggestionEnum
    {
        Product,
        Category,
        Brand,
        Text,
        Filter
    }
}
