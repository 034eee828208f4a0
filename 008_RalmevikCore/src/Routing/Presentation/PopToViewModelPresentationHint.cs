/*
 * Presentation hint carrying the view model Type that the presenter should pop back to, set from
 * the constructor argument.
 */
using System;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.Routing.Presentation
{
    public class PopToViewModelPresentationHint : MvxPresentationHint
    {
        public Type ViewModelToPopTo { get; set; }

        public PopToViewModelPresentationHint(Type viewModelTypeToRemove)
        {
            ViewModelToPopTo = viewModelTypeToRemove;
        }
    }
}
