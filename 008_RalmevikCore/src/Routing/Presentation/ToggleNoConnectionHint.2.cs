/*
 * Presentation hint that carries a single flag for toggling the no-connection state.
 */
namespace Ralmevik.Core.Routing.Presentation
{
    public class ToggleNoConnectionHint : MvvmCross.ViewModels.MvxPresentationHint
    {
        public bool Toggled { get; set; }
    }
}
