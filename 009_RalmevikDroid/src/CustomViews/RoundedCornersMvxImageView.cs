/*
 * An MvvmCross-bindable cached image view whose loaded images are cut with rounded corners by
 * FFImageLoading.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Runtime;
using Android.Util;

using FFImageLoading.Cross;
using FFImageLoading.Transformations;

namespace Ralmevik.Droid.CustomViews
{
    /// <summary>
    /// Rounded corners mvx image view.
    /// </summary>
    public class RoundedCornersMvxImageView : MvxCachedImageView
    {
        public RoundedCornersMvxImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Configure();
        }

        public RoundedCornersMvxImageView(Context context) : base(context)
        {
            Configure();
        }

        public RoundedCornersMvxImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Configure();
        }

        private void Configure()
        {
            // Turn on rounded corners 
            var roundedTransformation = new List<FFImageLoading.Work.ITransformation>();
            // Radius 3 on all four corners. Every constructor runs Configure, so each instance
            // gets this transformation, and assigning Transformations later replaces the whole
            // list.
            roundedTransformation.Add(new CornersTransformation(3, CornerTransformType.AllRounded));

            Transformations = roundedTransformation;
        }
    }
}
