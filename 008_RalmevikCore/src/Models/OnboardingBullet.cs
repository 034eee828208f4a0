/*
 * One onboarding list item: an image reference and its text.
 */
namespace Ralmevik.Core.Models
{
    public class OnboardingBullet
    {
        public string Image { get; set; }
        public string Text { get; set; }
    }
}
