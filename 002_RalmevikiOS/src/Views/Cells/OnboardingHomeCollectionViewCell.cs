using System;
using Foundation;
using Ralmevik.iOS.Theme;
using Ralmevik.iOS.CustomControls;
using MvvmCross.Platforms.Ios.Views;
using UIKit;
using Ralmevik.Core.iOS.Binding.Target.Theme;
using Ralmevik.Core.Util;
using Ralmevik.Core.Control.Button;
using Ralmevik.Core.Control.Label;
using Ralmevik.Core.Util;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// The Register name must match the class name used in the storyboard or nib, or the runtime
    /// cannot bind this managed type to the native cell.
    /// </summary>
    [Register("OnboardingHomeCollectionViewCell")]
    public class OnboardingHomeCollectionViewCell : Base.BaseCollectionViewCell
    {
        /// <summary>
        /// The native runtime calls this handle constructor when it creates the cell from a nib or
        /// dequeues it, so it has to stay.
        /// </summary>
        public OnboardingHomeCollectionViewCell(IntPtr handle) : base(handle)
        {
        }

        /// <summary>
        /// There are no bindings yet, so the outlets keep whatever the nib sets on them.
        /// </summary>
        protected override void ApplyBindings()
        {

        }

        /// <summary>
        /// Every Outlet property name must match its connection name in the nib. A rename on one
        /// side leaves the property null at runtime.
        /// </summary>
        [Outlet]
        UILabel BoldTopText { get; set; }

        [Outlet]
        MvxLazyImageLoadingView FifthBullet { get; set; }

        /// <summary>
        /// The fourth to sixth bullets each have a container view as well as an image and text,
        /// unlike the first three.
        /// </summary>
        [Outlet]
        UIView FifthBulletContainer { get; set; }

        [Outlet]
        UILabel FifthBulletText { get; set; }

        [Outlet]
        MvxLazyImageLoadingView FirstBullet { get; set; }

        [Outlet]
        UILabel FirstBulletText { get; set; }

        [Outlet]
        MvxLazyImageLoadingView FourthBullet { get; set; }

        [Outlet]
        UIView FourthBulletContainer { get; set; }

        [Outlet]
        UILabel FourthBulletText { get; set; }

        [Outlet]
        MvxLazyImageLoadingView SecondBullet { get; set; }

        [Outlet]
        UILabel SecondBulletText { get; set; }

        [Outlet]
        MvxLazyImageLoadingView SixthBullet { get; set; }

        [Outlet]
        UIView SixthBulletContainer { get; set; }

        [Outlet]
        UILabel SixthBulletText { get; set; }

        [Outlet]
        MvxLazyImageLoadingView ThirdBullet { get; set; }

        [Outlet]
        UILabel ThirdBulletText { get; set; }

        [Outlet]
        MvxLazyImageLoadingView TopImage { get; set; }

        [Outlet]
        UILabel TopText { get; set; }

        /// <summary>
        /// This disposes each outlet and sets it to null so the native views are released. The null
        /// checks let the method run more than once, and let it run when the nib never connected an
        /// outlet.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (BoldTopText != null)
            {
                BoldTopText.Dispose();
                BoldTopText = null;
            }

            if (FifthBullet != null)
            {
                FifthBullet.Dispose();
                FifthBullet = null;
            }

            if (FifthBulletContainer != null)
            {
                FifthBulletContainer.Dispose();
                FifthBulletContainer = null;
            }

            if (FifthBulletText != null)
            {
                FifthBulletText.Dispose();
                FifthBulletText = null;
            }

            if (FirstBullet != null)
            {
                FirstBullet.Dispose();
                FirstBullet = null;
            }

            if (FirstBulletText != null)
            {
                FirstBulletText.Dispose();
                FirstBulletText = null;
            }

            if (FourthBullet != null)
            {
                FourthBullet.Dispose();
                FourthBullet = null;
            }

            if (FourthBulletContainer != null)
            {
                FourthBulletContainer.Dispose();
                FourthBulletContainer = null;
            }

            if (FourthBulletText != null)
            {
                FourthBulletText.Dispose();
                FourthBulletText = null;
            }

            if (SecondBullet != null)
            {
                SecondBullet.Dispose();
                SecondBullet = null;
            }

            if (SecondBulletText != null)
            {
                SecondBulletText.Dispose();
                SecondBulletText = null;
            }

            if (SixthBullet != null)
            {
                SixthBullet.Dispose();
                SixthBullet = null;
            }

            if (SixthBulletContainer != null)
            {
                SixthBulletContainer.Dispose();
                SixthBulletContainer = null;
            }

            if (SixthBulletText != null)
            {
                SixthBulletText.Dispose();
                SixthBulletText = null;
            }

            if (ThirdBullet != null)
            {
                ThirdBullet.Dispose();
                ThirdBullet = null;
            }

            if (ThirdBulletText != null)
            {
                ThirdBulletText.Dispose();
                ThirdBulletText = null;
            }

            if (TopImage != null)
            {
                TopImage.Dispose();
                TopImage = null;
            }

            if (TopText != null)
            {
                TopText.Dispose();
                TopText = null;
            }
        }
    }
}
