/*
 * MvvmCross presentation hint that names a view model type to drop from the back stack. The
 * warranty login screen uses it to remove itself after navigating on.
 */
namespace Ralmevik.Core.Routing.Presentation
{
    public class RemoveViewModelFromBackStackHint : MvvmCross.ViewModels.MvxPresentationHint
    {
        public RemoveViewModelFromBackStackHint(Type viewModelTypeToRemove)
        {
            ViewModelTypeToRemove = viewModelTypeToRemove;
        }

        public Type ViewModelTypeToRemove { get; set; }
    }
}
