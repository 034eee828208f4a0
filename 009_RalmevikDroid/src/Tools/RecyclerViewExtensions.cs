using AndroidX.RecyclerView.Widget;

namespace Ralmevik.Droid.Tools
{
    public static class RecyclerViewExtensions
    {
        /// <summary>
        /// This fixes the cross-fade animation that happens when notifying a property change.
        /// </summary>
        /// <param name="view">RecyclerView.</param>
        /// <param name="animate">A value indicating whether this should animate.</param>
        public static void SetSupportsChangeAnimations(this RecyclerView view, bool animate)
        {
            // Only SimpleItemAnimator exposes this flag; other animators are left unchanged.
            if (view.GetItemAnimator() is SimpleItemAnimator simpleAnimator)
            {
                simpleAnimator.SupportsChangeAnimations = animate;
            }
        }
    }
}
