/*
 * An MvvmCross view model with no state or behaviour of its own.
 */
using MvvmCross.ViewModels;

namespace Ralmevik.Droid.ViewModels
{
    public class ModalViewModel : MvxViewModel
    {
        public ModalViewModel()
        {
        }
    }
}
