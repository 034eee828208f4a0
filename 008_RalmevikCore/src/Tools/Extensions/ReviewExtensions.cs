/*
 * Pairs three plain characters with their HTML entity strings as private static fields: ampersand
 * with &amp;, apostrophe with &apos; and double quote with &quot;.
 */
using Ralmevik.Core.Models;

namespace Ralmevik.Core.Tools.Extensions;

public static class ReviewExtensions
{
    #region Fields
    // Text to be replaced 
    // Unicode html code 
    private static string ampersandUnicode = "&";
    private static string ampersand = "&amp;";
    private static string apostropheUnicode = "'";
    private static string apostrophe = "&apos;";
    private static string doubleQuoteUnicode = "\"";
    private static string doubleQuote = "&quot;";
    #endregion

}
