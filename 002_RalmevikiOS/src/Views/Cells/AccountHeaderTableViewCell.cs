/*
 * Account header cell bound to AccountHeaderCellViewModel. ApplyBindings runs the base step first.
 * It then fills the name, available rewards and expiration text labels and wires ViewMyPerkButton
 * to both a title and a command.
 */
using Foundation;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.ViewModel.Account;
using UIKit;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("AccountHeaderTableViewCell")]
    public class AccountHeaderTableViewCell : BaseTableViewCell
    {
        static AccountHeaderTableViewCell()
        {
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<AccountHeaderTableViewCell, AccountHeaderCellViewModel>();

            // The button takes its normal-state title from ViewPerksRewardsHistoryText. The
            // following binding has no For, so it targets the button's default, its tap, which
            // runs ViewHistoryCommand.
            set.Bind(ViewMyPerkButton).TitleForStateNormal(vm => vm.ViewPerksRewardsHistoryText);
            set.Bind(ViewMyPerkButton).To(vm => vm.ViewHistoryCommand);
            set.Bind(AvailablePerks).For(v => v.Text).To(vm => vm.AvailableRewards);
            // CurrentInfoLabel shows ExpirationInformation; the ExpirationInfo outlet is not the
            // one bound here.
            set.Bind(CurrentInfoLabel).For(v => v.Text).To(vm => vm.ExpirationInformation);
            set.Bind(Name).For(v => v.Text).To(vm => vm.Name);

            set.Apply();
        }

        [Outlet]
        UILabel AvailablePerks { get; set; }

        [Outlet]
        UILabel CurrentInfoLabel { get; set; }

        [Outlet]
        UILabel ExpirationInfo { get; set; }

        [Outlet]
        UILabel Name { get; set; }

        [Outlet]
        UILabel RewardsBalance { get; set; }

        [Outlet]
        UIButton ViewMyPerkButton { get; set; }

        /// <summary>
        /// Disposes each outlet that is still set and clears it, so a repeated call has nothing
        /// left to dispose.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (AvailablePerks != null)
            {
                AvailablePerks.Dispose();
                AvailablePerks = null;
            }

            if (CurrentInfoLabel != null)
            {
                CurrentInfoLabel.Dispose();
                CurrentInfoLabel = null;
            }

            if (ExpirationInfo != null)
            {
                ExpirationInfo.Dispose();
                ExpirationInfo = null;
            }

            if (Name != null)
            {
                Name.Dispose();
                Name = null;
            }

            if (RewardsBalance != null)
            {
                RewardsBalance.Dispose();
                RewardsBalance = null;
            }

            if (ViewMyPerkButton != null)
            {
                ViewMyPerkButton.Dispose();
                ViewMyPerkButton = null;
            }
        }
    }
}
