/*
 * Presentation hint with no data, asking the presenter to hide a dialog.
 */
using MvvmCross.ViewModels;

namespace Ralmevik.Core.Routing.Presentation
{
    public class HideDialogPresentationHint : MvxPresentationHint
    { }
}
