/*
 * Holds four regex patterns: exactly 11 lowercase letters or digits, a "warranty-" prefix, a
 * "LESL" prefix, and a "MWAR" or "EWARR" prefix.
 */
using Ralmevik.Core.Models;
using Ralmevik.DTO.Salesforce;


namespace Ralmevik.Core.Tools.Extensions;

public static class ProductItemExtension
{
    public static string warrantyOptionIdPattern = @"^[a-z0-9]{11}$";
    public static string warrantyOptionIdPattern2 = @"^warranty-.*$";
    public static string ralmevikWarrantyPattern = @"^LESL";
    public static string manufacturerWarrantyPattern = @"^MWAR|^EWARR";
}
