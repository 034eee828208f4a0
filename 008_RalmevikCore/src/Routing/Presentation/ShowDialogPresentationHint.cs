/*
 * Presentation hint carrying the view model to show as a dialog; the property is read-only outside
 * the constructor.
 */
using MvvmCross.ViewModels;

namespace Ralmevik.Core.Routing.Presentation
{
    public class ShowDialogPresentationHint : MvxPresentationHint
    {
        public MvxViewModel DialogViewModel { get; private set; }

        public ShowDialogPresentationHint(MvxViewModel dialogViewModel)
        {
            DialogViewModel = dialogViewModel;
        }
    }
}
