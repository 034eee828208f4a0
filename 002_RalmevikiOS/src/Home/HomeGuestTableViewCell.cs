/*
 * Binds the guest home card's title, description and two buttons to a HomeGuestCellViewModel.
 * BaseTableViewCell calls the empty Setup and then ApplyBindings from AwakeFromNib, so the outlets
 * are connected before any binding is made.
 */
using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.ViewModels.Home;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Home
{
    [Register("HomeGuestTableViewCell")]
    public class HomeGuestTableViewCell : BaseTableViewCell
    {
        static HomeGuestTableViewCell()
        {
        }

        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
            // Typed to HomeGuestCellViewModel, so the property paths below are checked at compile
            // time; the cell's DataContext has to be that view model for them to resolve.
            var set = this.CreateBindingSet<HomeGuestTableViewCell, Ralmevik.Core.ViewModels.Cells.HomeGuestCellViewModel>();
            // Core lists this card only for guests, so its container is always shown.
            // Each button's command is taken from the guest view model, so tapping only runs that
            // command.
            set.Bind(CreateAccountButton).For(x => x.BindTouchUpInside()).To(x => x.CreateAccountCommand);
            set.Bind(DescriptionLabel).For(x => x.Text).To(x => x.CardDescription);
            set.Bind(SignInButton).For(x => x.BindTouchUpInside()).To(x => x.SignInCommand);
            // BindTitle sets the button's title, so the text shown follows the view model instead
            // of the nib.
            set.Bind(CreateAccountButton).For(x => x.BindTitle()).To(x => x.CreateAccountButtonTitle);
            set.Bind(SignInButton).For(x => x.BindTitle()).To(x => x.SignUpButtonTitle);
            set.Bind(TitleLabel).For(x => x.Text).To(x => x.CardTitle);
            // Nothing above takes effect until Apply runs; ContainerView is left unbound.
            set.Apply();
        }

        #region Outlets
#pragma warning disable 0169, 0414, 0649
        [Outlet]
        UIView ContainerView { get; set; }
        [Outlet]
        RoundedCornerButton CreateAccountButton { get; set; }
        [Outlet]
        UILabel DescriptionLabel { get; set; }
        [Outlet]
        RoundedCornerButton SignInButton { get; set; }
        [Outlet]
        UILabel TitleLabel { get; set; }
#pragma warning restore 0169, 0414, 0649
        #endregion

        void ReleaseDesignerOutlets()
        {
        }
    }
}
