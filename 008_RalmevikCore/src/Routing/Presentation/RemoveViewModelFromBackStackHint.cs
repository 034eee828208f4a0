/*
 * Presentation hint naming a view model type for the presenter to take off the back stack. Only a
 * Type is kept: the instance constructor stores viewModelToRemove.GetType(), so a null instance
 * throws there.
 */
using System;
using Ralmevik.Core.ViewModels;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.Routing.Presentation
{
    public class RemoveViewModelFromBackStackHint : MvxPresentationHint
    {
        public Type ViewModelTypeToRemove { get; set; }

        public RemoveViewModelFromBackStackHint(BaseViewModel viewModelToRemove)
        {
            ViewModelTypeToRemove = viewModelToRemove.GetType();
        }

        public RemoveViewModelFromBackStackHint(Type viewModelTypeToRemove)
        {
            ViewModelTypeToRemove = viewModelTypeToRemove;
        }
    }
}
