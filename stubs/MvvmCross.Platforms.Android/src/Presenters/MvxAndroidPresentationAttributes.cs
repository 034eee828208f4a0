// Stand-in for MvvmCross.Platforms.Android.Presenters.Attributes (how an activity or fragment is
// shown), written from the Android app's callers.
using System;
using MvvmCross.Presenters.Attributes;

namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    /// <summary>Shows the view as an activity.</summary>
    public class MvxActivityPresentationAttribute : MvxBasePresentationAttribute
    {
    }

    /// <summary>
    /// Shows the fragment in the view FragmentContentId of the activity that shows
    /// ActivityHostViewModelType (or, with FragmentHostViewType, of that fragment).
    /// </summary>
    public class MvxFragmentPresentationAttribute : MvxBasePresentationAttribute
    {
        /// <summary>No animation given (the defaults apply).</summary>
        public const int Unset = int.MinValue;

        public MvxFragmentPresentationAttribute()
        {
        }

        public MvxFragmentPresentationAttribute(Type activityHostViewModelType = null, int fragmentContentId = global::Android.Resource.Id.Content, bool addToBackStack = false)
        {
            ActivityHostViewModelType = activityHostViewModelType;
            FragmentContentId = fragmentContentId;
            AddToBackStack = addToBackStack;
        }

        public static int DefaultEnterAnimation { get; set; } = Unset;
        public static int DefaultExitAnimation { get; set; } = Unset;
        public static int DefaultPopEnterAnimation { get; set; } = Unset;
        public static int DefaultPopExitAnimation { get; set; } = Unset;

        public Type ActivityHostViewModelType { get; set; }

        public Type FragmentHostViewType { get; set; }

        public int FragmentContentId { get; set; } = global::Android.Resource.Id.Content;

        public bool AddToBackStack { get; set; }

        public int EnterAnimation { get; set; } = DefaultEnterAnimation;
        public int ExitAnimation { get; set; } = DefaultExitAnimation;
        public int PopEnterAnimation { get; set; } = DefaultPopEnterAnimation;
        public int PopExitAnimation { get; set; } = DefaultPopExitAnimation;

        /// <summary>Whether an existing fragment of the same type in the container is shown again rather than replaced.</summary>
        public bool IsCacheableFragment { get; set; }
    }

    /// <summary>Shows the dialog fragment over the current activity (or host fragment).</summary>
    public class MvxDialogFragmentPresentationAttribute : MvxFragmentPresentationAttribute
    {
        public MvxDialogFragmentPresentationAttribute()
        {
        }

        public bool Cancelable { get; set; } = true;
    }

    /// <summary>Shows the fragment as a page of a view pager.</summary>
    public class MvxViewPagerFragmentPresentationAttribute : MvxFragmentPresentationAttribute
    {
        public MvxViewPagerFragmentPresentationAttribute()
        {
        }

        public string Title { get; set; }

        public int ViewPagerResourceId { get; set; }
    }

    /// <summary>Shows the fragment as a tab of a tab layout.</summary>
    public class MvxTabLayoutPresentationAttribute : MvxViewPagerFragmentPresentationAttribute
    {
        public MvxTabLayoutPresentationAttribute()
        {
        }

        public int TabLayoutResourceId { get; set; }
    }
}
