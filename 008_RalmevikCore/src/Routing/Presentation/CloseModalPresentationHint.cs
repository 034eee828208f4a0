/*
 * Presentation hint with no data, asking the presenter to close a modal.
 */
using MvvmCross.ViewModels;

namespace Ralmevik.Core.Routing.Presentation
{
    public class CloseModalPresentationHint : MvxPresentationHint
    {
        public CloseModalPresentationHint()
        {

        }
    }
}
