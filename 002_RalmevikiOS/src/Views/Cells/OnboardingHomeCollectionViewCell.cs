/*
 * Shows one onboarding page in a collection view: a top image with a plain and a bold line of
 * text, then up to six bullets, each an image beside a label. The Register attribute gives the
 * native runtime the class name it uses to build the cell and fill its outlets. ApplyBindings, an
 * override of the base cell's hook, binds every outlet to a property of
 * OnboardingHomeCellViewModel, and bullets four to six also bind their container's visibility to a
 * flag. ReleaseDesignerOutlets disposes each connected outlet and clears the property.
 */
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
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("OnboardingHomeCollectionViewCell")]
    public class OnboardingHomeCollectionViewCell : Base.BaseCollectionViewCell
    {
        public OnboardingHomeCollectionViewCell(IntPtr handle) : base(handle)
        {
        }

        /// <summary>
        /// The page's top image and text, and each bullet's image and text; bullets four to six show
        /// only where the page has them.
        /// </summary>
        protected override void ApplyBindings()
        {
            // The set is typed to this cell and to OnboardingHomeCellViewModel, so each lambda
            // below is checked against real members at compile time; none of the bindings takes
            // effect until Apply is called at the end.
            var set = this.CreateBindingSet<OnboardingHomeCollectionViewCell, Ralmevik.Core.ViewModels.Cells.OnboardingHomeCellViewModel>();
            // For(v => v.ImageUrl) targets the lazy image view's URL, so the view model's TopImage
            // is read as an address to load rather than as an image object; each bullet image
            // below follows the same pattern.
            set.Bind(TopImage).For(v => v.ImageUrl).To(vm => vm.TopImage);
            // With no For, MvvmCross binds a UILabel's default target, its Text, so the label
            // shows the string as given.
            set.Bind(TopText).To(vm => vm.TopText);
            set.Bind(BoldTopText).To(vm => vm.TopBoldText);
            set.Bind(FirstBullet).For(v => v.ImageUrl).To(vm => vm.FirstBullet);
            set.Bind(FirstBulletText).To(vm => vm.FirstBulletText);
            set.Bind(SecondBullet).For(v => v.ImageUrl).To(vm => vm.SecondBullet);
            set.Bind(SecondBulletText).To(vm => vm.SecondBulletText);
            set.Bind(ThirdBullet).For(v => v.ImageUrl).To(vm => vm.ThirdBullet);
            set.Bind(ThirdBulletText).To(vm => vm.ThirdBulletText);
            set.Bind(FourthBullet).For(v => v.ImageUrl).To(vm => vm.FourthBullet);
            set.Bind(FourthBulletText).To(vm => vm.FourthBulletText);
            // "Visible" binds the whole container, so one flag hides the fourth bullet's image and
            // label together; bullets one to three have no such binding and always stay as laid
            // out.
            set.Bind(FourthBulletContainer).For("Visible").To(vm => vm.ShowBulletFour);
            set.Bind(FifthBullet).For(v => v.ImageUrl).To(vm => vm.FifthBullet);
            set.Bind(FifthBulletText).To(vm => vm.FifthBulletText);
            set.Bind(FifthBulletContainer).For("Visible").To(vm => vm.ShowBulletFive);
            set.Bind(SixthBullet).For(v => v.ImageUrl).To(vm => vm.SixthBullet);
            set.Bind(SixthBulletText).To(vm => vm.SixthBulletText);
            set.Bind(SixthBulletContainer).For("Visible").To(vm => vm.ShowBulletSix);
            // Apply starts all the bindings declared above, and each outlet must already be
            // connected by then.
            set.Apply();
        }

        [Outlet]
        UILabel BoldTopText { get; set; }

        [Outlet]
        MvxLazyImageLoadingView FifthBullet { get; set; }

        /// <summary>
        /// Holds the fifth bullet's image and label, and is the view that ShowBulletFive hides or
        /// shows.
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

        /// <summary>
        /// Lazy image view whose ImageUrl follows the view model's TopImage.
        /// </summary>
        [Outlet]
        MvxLazyImageLoadingView TopImage { get; set; }

        [Outlet]
        UILabel TopText { get; set; }

        /// <summary>
        /// Each outlet is checked for null, so an outlet the layout never connected is skipped;
        /// after Dispose the property is set to null, so a repeated call finds nothing left to
        /// dispose.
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
