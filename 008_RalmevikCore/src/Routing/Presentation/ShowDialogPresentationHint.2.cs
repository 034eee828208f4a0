/*
 * Presentation hint that exposes a dialog view model through a property with a private setter.
 */
using MvvmCross.ViewModels;

namespace Ralmevik.Core.Routing.Presentation
{
    public class ShowDialogPresentationHint : MvvmCross.ViewModels.MvxPresentationHint
    {
        public MvxViewModel DialogViewModel { get; private set; }


    }
}
