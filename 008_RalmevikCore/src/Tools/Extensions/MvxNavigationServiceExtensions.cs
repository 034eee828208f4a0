using System.Threading.Tasks;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Ralmevik.Core.Routing.Presentation;

namespace Ralmevik.Core.Tools.Extensions
{
    public static class MvxNavigationServiceExtensions
    {
        /// <summary>
        /// Asks the presenter to take out of the back stack every screen stacked after the first
        /// TViewModel; with no TViewModel in the stack nothing changes.
        /// </summary>
        public static Task<bool> RemoveFromBackStackAfter<TViewModel>(this IMvxNavigationService navigationService)
            where TViewModel : IMvxViewModel
        {
            return navigationService.ChangePresentation(new PopToViewModelPresentationHint(typeof(TViewModel)));
        }
    }
}
