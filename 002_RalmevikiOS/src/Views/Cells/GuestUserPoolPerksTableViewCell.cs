/*
 * Registers the guest perks cell under its Objective-C name and exposes its outlets: a card view,
 * the perk and disclaimer labels, a password field and a RoundedCornerButton to join. Setup and
 * ApplyBindings are overridden with empty bodies, so this class adds no behaviour and no
 * view-model bindings of its own.
 */
using Ralmevik.iOS.CustomControls;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Platforms.Ios.Views;
using MvvmCross.Plugin.Color.Platforms.Ios;
using UIKit;
using Foundation;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Base;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("GuestUserPoolPerksTableViewCell")]
    public partial class GuestUserPoolPerksTableViewCell : BaseTableViewCell
    {
        #region DesignerOutlets

        [Outlet]
        private UIView CardView { get; set; }

        [Outlet]
        private UILabel DontMissoutLabel { get; set; }

        [Outlet]
        private UILabel RewardPointsLabel { get; set; }

        [Outlet]
        private UILabel InRewardsLabel { get; set; }

        [Outlet]
        private UILabel DescriptionLabel { get; set; }

        [Outlet]
        private UILabel EnterPasswordLabel { get; set; }

        /// <summary>
        /// The outlet is private, so only this class can read the entered password, and no code
        /// here does.
        /// </summary>
        [Outlet]
        private UITextField PasswordTextField { get; set; }

        [Outlet]
        private UILabel DiscleamerLabel { get; set; }

        [Outlet]
        private RoundedCornerButton JoinFreeButton { get; set; }

        [Outlet]
        private UILabel EstimateRewardsLabel { get; set; }

        #endregion DesignerOutlets

        static GuestUserPoolPerksTableViewCell() { }

        protected override void Setup()
        {

        }

        /// <summary>
        /// Empty, so no view-model value reaches any of the outlets above through this cell.
        /// </summary>
        protected override void ApplyBindings()
        {
        }

        #region DesignerOutlets
        void ReleaseDesignerOutlets()
        {
        }
        #endregion DesignerOutlets
    }
}
