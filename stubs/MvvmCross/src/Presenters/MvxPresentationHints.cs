// Stand-in for MvvmCross.Presenters.Hints, written from the project's callers.
using System;
using MvvmCross.ViewModels;

namespace MvvmCross.Presenters.Hints
{
    /// <summary>Asks the presenter to close the view of a view model.</summary>
    public class MvxClosePresentationHint : MvxPresentationHint
    {
        public MvxClosePresentationHint(IMvxViewModel viewModelToClose)
        {
            ViewModelToClose = viewModelToClose;
        }

        public IMvxViewModel ViewModelToClose { get; private set; }
    }

    /// <summary>Asks the presenter to close views until the one for ViewModelToPopTo is on top.</summary>
    public class MvxPopPresentationHint : MvxPresentationHint
    {
        public MvxPopPresentationHint(Type viewModelToPopTo, bool animated = true)
        {
            ViewModelToPopTo = viewModelToPopTo;
            Animated = animated;
        }

        public Type ViewModelToPopTo { get; private set; }
        public bool Animated { get; private set; }
    }

    /// <summary>Asks the presenter to close every view above the root one.</summary>
    public class MvxPopToRootPresentationHint : MvxPresentationHint
    {
        public MvxPopToRootPresentationHint(bool animated = true)
        {
            Animated = animated;
        }

        public bool Animated { get; private set; }
    }
}
