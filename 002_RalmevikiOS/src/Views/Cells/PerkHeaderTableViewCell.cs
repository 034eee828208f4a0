/*
 * Header cell for a perks account. Setup sets the static parts: it hides the overlay view and
 * takes the logout and footer texts from Strings. ApplyBindings ties the balance, card, account,
 * points and footer content, plus the logout command, to a PerkHeaderViewModel. Visibility of the
 * logout button and of the footer goes through the custom HiddenInvisible binding target with
 * inverted flags. Outlets come from the designer layout and are released in
 * ReleaseDesignerOutlets.
 */
using Ralmevik.Core.ViewModels.Cell;
using Ralmevik.iOS.View.Base;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Plugin.Color.Platforms.Ios;
using UIKit;
using Ralmevik.Core.Tools;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("PerkHeaderTableViewCell")]
    public class PerkHeaderTableViewCell : BaseTableViewCell
    {
        static PerkHeaderTableViewCell()
        {
        }

        protected override void Setup()
        {
            base.Setup();
            // The overlay view starts hidden, and no binding in this class shows it again.
            OpaqueView.Hidden = true;
            // The same title is set for Normal and for Selected, so the button text does not
            // change when the button is selected.
            Logout.SetTitle(Strings.Logout, UIControlState.Normal);
            Logout.SetTitle(Strings.Logout, UIControlState.Selected);
            FooterTitle.Text = Strings.RalvefenStaffText;
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            var bindingSet = this.CreateBindingSet<PerkHeaderTableViewCell, PerkHeaderViewModel>();
            // All label bindings below set Text from one string property each, and none of them
            // uses a converter.
            bindingSet.Bind(AvailableBalance).For(x => x.Text).To(x => x.AvailableLabelText);
            bindingSet.Bind(CardSubtitle).For(x => x.Text).To(x => x.CardSubtitle);
            bindingSet.Bind(CardTitle).For(x => x.Text).To(x => x.CardTitle);
            bindingSet.Bind(Email).For(x => x.Text).To(x => x.AccountEmail);
            bindingSet.Bind(FooterImage).For(x => x.Image).To(x => x.FooterImage);
            // BindTouchUpInside sends each tap on Logout to LogoutCommand.
            bindingSet.Bind(Logout).For(x => x.BindTouchUpInside()).To(x => x.LogoutCommand);
            bindingSet.Bind(Name).For(x => x.Text).To(x => x.AccountName);
            bindingSet.Bind(PerksDollars).For(x => x.Text).To(x => x.DollarsAvailable);
            bindingSet.Bind(Points).For(x => x.Text).To(x => x.PointText);
            bindingSet.Bind(PointsToNext).For(x => x.Text).To(x => x.PointsToNext);
            // The view model's visibility flags pass through the BoolInvert converter before
            // reaching the custom HiddenInvisible target, so that target receives the opposite of
            // IsLogoutVisible and IsFooterVisible.
            bindingSet.Bind(Logout).For("HiddenInvisible").To(x => x.IsLogoutVisible).WithConversion("BoolInvert");
            bindingSet.Bind(Footer).For("HiddenInvisible").To(x => x.IsFooterVisible).WithConversion("BoolInvert");
            bindingSet.Apply();

        }

        [Outlet]
        private UILabel AvailableBalance { get; set; }

        [Outlet]
        private UILabel CardSubtitle { get; set; }

        [Outlet]
        private UILabel CardTitle { get; set; }

        [Outlet]
        private UILabel Email { get; set; }

        [Outlet]
        private UIView Footer { get; set; }

        [Outlet]
        private UIImageView FooterImage { get; set; }

        [Outlet]
        private UILabel FooterTitle { get; set; }

        [Outlet]
        private UIButton Logout { get; set; }

        [Outlet]
        private UILabel Name { get; set; }

        [Outlet]
        private UIView OpaqueView { get; set; }

        [Outlet]
        private UIView PerkCard { get; set; }

        [Outlet]
        private UILabel PerksDollars { get; set; }

        [Outlet]
        private UILabel Points { get; set; }

        [Outlet]
        private UILabel PointsToNext { get; set; }

        /// <summary>
        /// Disposes and nulls every designer outlet, including PerkCard, which takes no binding in
        /// this class. The null checks make repeated calls skip outlets that are already released.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (AvailableBalance != null)
            {
                AvailableBalance.Dispose();
                AvailableBalance = null;
            }

            if (CardSubtitle != null)
            {
                CardSubtitle.Dispose();
                CardSubtitle = null;
            }

            if (CardTitle != null)
            {
                CardTitle.Dispose();
                CardTitle = null;
            }

            if (Email != null)
            {
                Email.Dispose();
                Email = null;
            }

            if (Footer != null)
            {
                Footer.Dispose();
                Footer = null;
            }

            if (FooterImage != null)
            {
                FooterImage.Dispose();
                FooterImage = null;
            }

            if (FooterTitle != null)
            {
                FooterTitle.Dispose();
                FooterTitle = null;
            }

            if (Logout != null)
            {
                Logout.Dispose();
                Logout = null;
            }

            if (Name != null)
            {
                Name.Dispose();
                Name = null;
            }

            if (OpaqueView != null)
            {
                OpaqueView.Dispose();
                OpaqueView = null;
            }

            if (PerkCard != null)
            {
                PerkCard.Dispose();
                PerkCard = null;
            }

            if (PerksDollars != null)
            {
                PerksDollars.Dispose();
                PerksDollars = null;
            }

            if (Points != null)
            {
                Points.Dispose();
                Points = null;
            }

            if (PointsToNext != null)
            {
                PointsToNext.Dispose();
                PointsToNext = null;
            }
        }
    }
}
