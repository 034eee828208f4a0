/*
 * Marks a fragment as the root page of a tab: TabPresenter routes it to its tab-showing action,
 * and by default its content goes into the child fragment container.
 */
using System;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Ralmevik.Droid.Presenter
{
    [AttributeUsage(AttributeTargets.Class)]
    public class MvxTabLayoutRootFragmentAttribute : MvxTabLayoutPresentationAttribute
    {
        public bool IsInitialTab { get; set; }
        public int SelectedStateIconDrawable { get; set; }
        public int UnselectedStateIconDrawable { get; set; }

        public MvxTabLayoutRootFragmentAttribute()
        {
            FragmentContentId = Resource.Id.childFragmentContainer;
        }
    }
}
