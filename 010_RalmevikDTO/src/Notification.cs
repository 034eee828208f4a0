/*
 * One notification setting: an id, a tag name, and whether it is on.
 */
namespace Ralmevik.DTO
{
    public class Notification
    {
        public string Id { get; set; }

        public string TagName { get; set; }

        public bool IsEnabled { get; set; }
    }
}
