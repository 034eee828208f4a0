/*
 * Fills a card-style home table cell from a HomeGenericCellViewModel: a title, a description, a
 * lazily loaded main image, an optional icon and up to two call-to-action buttons. All wiring
 * happens in ApplyBindings, which builds one binding set against the cell's designer outlets and
 * applies it; Setup is left empty. The buttons' visibility, titles, commands and enabled state all
 * follow view-model properties, so the cell keeps no state of its own.
 */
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

        protected override void ApplyBindings()
        {
            // The set is typed to HomeGenericCellViewModel, so each lambda property path below is
            // checked against that type at compile time; the cell's DataContext has to be such a
            // view model for the bindings to resolve.
            var set = this.CreateBindingSet<HomeGenericTableViewCell, Ralmevik.Core.ViewModels.Cells.HomeGenericCellViewModel>();
            set.Bind(CardTitleLabel).For(x => x.Text).To(x => x.Title);
            set.Bind(CardDescriptionLabel).For(x => x.Text).To(x => x.Description);
            // The image outlet is an MvxLazyImageLoadingView, so PrimaryImage goes to its ImageUrl
            // rather than being set as a UIImage.
            set.Bind(CardImageView).For(x => x.ImageUrl).To(x => x.PrimaryImage);

            // BindVisible hides the icon's whole container, not just the image, while
            // IconIsVisible is false.
            set.Bind(IconContainer).For(x => x.BindVisible()).To(x => x.IconIsVisible);
            // ImagePath is a binding target named by a string, so unlike the lambda targets it is
            // not checked at compile time.
            set.Bind(IconImageView).For("ImagePath").To(x => x.IconImage);

            // The button's command is bound to the card object itself, and its title, icon and
            // icon visibility come from that same object.
            // Out: the knockout button's KnockoutCommand, LblTitle, IvIcon and IconVisible exist on no button here; the button's own command and title are bound instead.
            set.Bind(ButtonContainer).For(x => x.Hidden).To(x => x.ButtonsHidden);
            // With no For, the button binds through its default target, which for a UIButton is
            // its touch-up-inside command.
            set.Bind(PrimaryCtaButton).To(x => x.PrimaryCtaCommand);
            // CardButtonEnabled also feeds the secondary button below, so the two buttons are
            // enabled or disabled together.
            set.Bind(PrimaryCtaButton).For(x => x.Enabled).To(x => x.CardButtonEnabled);
            set.Bind(PrimaryCtaButton).For("Title").To(x => x.PrimaryCtaText);

            set.Bind(SecondaryCtaButton).For(x => x.BindVisible()).To(x => x.ShowSecondaryCard);
            set.Bind(SecondaryCtaButton).For("Title").To(x => x.SecondaryCtaText);
            set.Bind(SecondaryCtaButton).To(x => x.SecondaryCtaCommand);
            set.Bind(SecondaryCtaButton).For(x => x.Enabled).To(x => x.CardButtonEnabled);
            // None of the bindings declared above take effect until Apply runs.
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
