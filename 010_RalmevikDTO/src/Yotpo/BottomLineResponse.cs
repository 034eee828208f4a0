/*
 * Wraps a BottomLineResult in a Response property.
 */
namespace Ralmevik.DTO.Yotpo
{
    public class BottomLineResponse
    {
        public BottomLineResult Response { get; set; }
    }
}
