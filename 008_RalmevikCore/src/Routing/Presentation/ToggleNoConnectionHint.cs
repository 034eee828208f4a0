/*
 * Presentation hint telling the presenter whether the no-connection state is on (true) or off
 * (false).
 */
using MvvmCross.ViewModels;

namespace Ralmevik.Core.Routing.Presentation
{
    public class ToggleNoConnectionHint : MvxPresentationHint
    {
        public bool Toggled { get; set; }

        public ToggleNoConnectionHint(bool toggled)
        {
            Toggled = toggled;
        }
    }
}
