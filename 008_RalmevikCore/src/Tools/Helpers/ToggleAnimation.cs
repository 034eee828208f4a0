/*
 * Pairs a toggle state with an action for the animation's end; the constructor alone sets both.
 */
using System;

namespace Ralmevik.Core.Tools.Helpers
{
    public class ToggleAnimation
    {
        public Action Callback { get; private set; }
        public bool Toggled { get; private set; }

        public ToggleAnimation(Action onAnimationEnd, bool toggled)
        {
            Callback = onAnimationEnd;
            Toggled = toggled;
        }
    }
}
