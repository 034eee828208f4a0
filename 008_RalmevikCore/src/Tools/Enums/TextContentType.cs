/*
 * Kind of content a text field holds; Default is 0, so an unset value reads as Default.
 */
namespace Ralmevik.Core.Tools.Enums
{
    public enum TextContentType
    {
        Default,
        Username,
        Password,
        Email,
        FirstName,
        LastName,
        Phone,
        Address,
        ZipCode,
        NewPassword,
        Pin
    }
}
