using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.ViewModels.Home;
using Ralmevik.Core.ViewModels.Onboarding;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Home
{
    [Register("HomeGenericTableViewCell")]
    public class HomeGenericTableViewCell : BaseCardTableViewCell
    {
        static HomeGenericTableViewCell()
        {
        }

        protected override void Setup()
        {

        }

        /// <summary>
        /// The card's texts, image and icon, and its two call-to-action buttons, from Core's
        /// HomeGenericCellViewModel.
        /// </summary>
        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<HomeGenericTableViewCell, Ralmevik.Core.ViewModels.Cells.HomeGenericCellViewModel>();
            set.Bind(CardTitleLabel).For(x => x.Text).To(x => x.Title);
            set.Bind(CardDescriptionLabel).For(x => x.Text).To(x => x.Description);
            // ImageUrl goes to the lazy-loading view, which loads the card image from the bound
            // URL.
            set.Bind(CardImageView).For(x => x.ImageUrl).To(x => x.PrimaryImage);

            // Bound by the property name "ImagePath", so the icon view's type must expose a
            // property with that name.
            set.Bind(IconImageView).For("ImagePath").To(x => x.IconImage);

            // Each button runs its own command and shows its own text; both hide with their
            // container when the card has no call to action.
            set.Bind(ButtonContainer).For(x => x.Hidden).To(x => x.ButtonsHidden);
            set.Bind(PrimaryCtaButton).To(x => x.PrimaryCtaCommand);
            set.Bind(PrimaryCtaButton).For("Title").To(x => x.PrimaryCtaText);
            set.Bind(SecondaryCtaButton).To(x => x.SecondaryCtaCommand);
            set.Bind(SecondaryCtaButton).For("Title").To(x => x.SecondaryCtaText);
            set.Apply();
        }

        #region Outlets
#pragma warning disable 0169, 0414, 0649
        [Outlet]
        UIView ButtonContainer { get; set; }
        [Outlet]
        UILabel CardDescriptionLabel { get; set; }
        [Outlet]
        MvxLazyImageLoadingView CardImageView { get; set; }
        [Outlet]
        UILabel CardTitleLabel { get; set; }
        [Outlet]
        UIView ContainerView { get; set; }
        [Outlet]
        UIView IconContainer { get; set; }
        [Outlet]
        UIImageView IconImageView { get; set; }
        [Outlet]
        UIView ImageContainer { get; set; }
        [Outlet]
        RoundedCornerButton PrimaryCtaButton { get; set; }
        [Outlet]
        RoundedCornerButton SecondaryCtaButton { get; set; }
#pragma warning restore 0169, 0414, 0649
        #endregion

        void ReleaseDesignerOutlets()
        {
        }
    }
}
