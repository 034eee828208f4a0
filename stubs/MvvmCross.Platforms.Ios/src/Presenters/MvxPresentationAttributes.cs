// Stand-in for MvvmCross.Platforms.Ios.Presenters.Attributes (how a view controller asks to be
// shown: as the window's root, pushed as a child, presented modally, or as a tab), written from
// the iOS app's callers.
using System;
using MvvmCross.Presenters.Attributes;
using UIKit;

namespace MvvmCross.Platforms.Ios.Presenters.Attributes
{
    /// <summary>Replaces the window's root view controller.</summary>
    public class MvxRootPresentationAttribute : MvxBasePresentationAttribute
    {
        public bool WrapInNavigationController { get; set; }

        public bool AnimateRootControllerChange { get; set; }
    }

    /// <summary>Pushed on the current navigation controller.</summary>
    public class MvxChildPresentationAttribute : MvxBasePresentationAttribute
    {
        public bool Animated { get; set; } = true;
    }

    /// <summary>Presented over the top view controller.</summary>
    public class MvxModalPresentationAttribute : MvxBasePresentationAttribute
    {
        public bool WrapInNavigationController { get; set; }

        public UIModalPresentationStyle ModalPresentationStyle { get; set; } = UIModalPresentationStyle.FullScreen;

        public UIModalTransitionStyle ModalTransitionStyle { get; set; } = UIModalTransitionStyle.CoverVertical;

        public bool Animated { get; set; } = true;
    }

    /// <summary>One tab of the tab bar controller on top.</summary>
    public class MvxTabPresentationAttribute : MvxBasePresentationAttribute
    {
        public string TabName { get; set; }

        public string TabIconName { get; set; }

        public string TabSelectedIconName { get; set; }

        public string TabAccessibilityIdentifier { get; set; }

        public bool WrapInNavigationController { get; set; } = true;
    }
}
