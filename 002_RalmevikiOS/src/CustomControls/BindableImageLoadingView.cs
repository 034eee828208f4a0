/*
 * Image view built on the FFImageLoading MvvmCross cached image view, so its image source can be
 * bound and loaded through that library's cache.
 */
using CoreGraphics;
using Foundation;
using System;
using System.Runtime.CompilerServices;
using FFImageLoading.Cross;

namespace Ralmevik.iOS.CustomControls
{
    /// <summary>
    /// Registering under the class name lets storyboards and XIBs create this view by that name.
    /// </summary>
    [Register (nameof(BindableImageLoadingView))]
    public class BindableImageLoadingView : MvxCachedImageView
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BindableImageLoadingView()
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BindableImageLoadingView(IntPtr handle) : base(handle)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BindableImageLoadingView(CGRect frame) : base(frame)
        { }


        [MethodImpl(MethodImplOptions.NoInlining)]
        void Configure()
        { }
    }
}
