/*
 * MvvmCross presentation hint that names the view model type the presenter should pop the stack
 * back to.
 */
namespace Ralmevik.Core.Routing.Presentation
{
    public class PopToViewModelPresentationHint : MvvmCross.ViewModels.MvxPresentationHint
    {
        public PopToViewModelPresentationHint(Type viewModelToPopTo)
        {
            ViewModelToPopTo = viewModelToPopTo;
        }

        public Type ViewModelToPopTo { get; set; }
    }
}
