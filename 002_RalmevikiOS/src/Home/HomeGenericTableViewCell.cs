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
        /// Both call-to-action buttons are enabled or disabled together through CardButtonEnabled.
        /// </summary>
        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<HomeGenericTableViewCell, HomeGenericTableViewCellViewModel>();
            set.Bind(CardTitleLabel).For(x => x.Text).To(x => x.CardTitle);
            set.Bind(CardDescriptionLabel).For(x => x.Text).To(x => x.CardDescription);
            // ImageUrl goes to the lazy-loading view, which loads the card image from the bound
            // URL.
            set.Bind(CardImageView).For(x => x.ImageUrl).To(x => x.CardImageUrl);

            set.Bind(IconContainer).For(x => x.BindVisible()).To(x => x.IconIsVisible);
            // Bound by the property name "ImagePath", so the icon view's type must expose a
            // property with that name.
            set.Bind(IconImageView).For("ImagePath").To(x => x.Icon);

            // The button's command is bound to the card object itself, and its title, icon and
            // icon visibility come from that same object.
            set.Bind(PrimaryCtaButton).For(x => x.KnockoutCommand).To(x => x.PrimaryCard);
            set.Bind(PrimaryCtaButton).For(x => x.Enabled).To(x => x.CardButtonEnabled);
            set.Bind(PrimaryCtaButton.LblTitle).To(x => x.PrimaryCard.Title);
            set.Bind(PrimaryCtaButton.IvIcon).For(x => x.ImagePath).To(x => x.PrimaryCard.Icon);
            set.Bind(PrimaryCtaButton).For(x => x.IconVisible).To(x => x.PrimaryCard.IconVisible);

            // The secondary button is shown only when ShowSecondaryCard is true, yet its title,
            // icon and command are still bound while it is hidden.
            set.Bind(SecondaryCtaButton).For(x => x.BindVisible()).To(x => x.ShowSecondaryCard);
            set.Bind(SecondaryCtaButton.LblTitle).To(x => x.SecondaryCard.Title);
            set.Bind(SecondaryCtaButton.IvIcon).For(x => x.ImagePath).To(x => x.SecondaryCard.Icon);
            set.Bind(SecondaryCtaButton).For(x => x.IconVisible).To(x => x.SecondaryCard.IconVisible);
            set.Bind(SecondaryCtaButton).For(x => x.KnockoutCommand).To(x => x.SecondaryCard);
            set.Bind(SecondaryCtaButton).For(x => x.Enabled).To(x => x.CardButtonEnabled);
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
