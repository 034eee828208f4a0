/*
 * Checkout rewards cell whose three outlets are bound to a CheckoutAvailableRewardsCellViewModel
 * through one MvvmCross binding set. The two labels show view model text, and the button runs a
 * view model command.
 */
using Ralmevik.iOS.View.Base;
using Foundation;
using UIKit;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells;

/// <summary>
/// Rewards row in checkout: the member's available perks rewards and the info button that explains
/// them.
/// </summary>
[Register(nameof(CheckoutAvailableRewardsTableViewCell))]
public class CheckoutAvailableRewardsTableViewCell : BaseTableViewCell
{
    protected override void ApplyBindings()
    {
        // Bindings gathered on the set take effect only at Apply. A UIButton bound with no target
        // property binds its tap, so Info runs ShowRewardInfoDialogCommand.
        var set = this.CreateBindingSet<CheckoutAvailableRewardsTableViewCell, CheckoutAvailableRewardsCellViewModel>();
        set.Bind(Title).To(vm => vm.RedeemRewards);
        set.Bind(Available).To(vm => vm.RewardDollars);
        set.Bind(Info).To(vm => vm.ShowRewardInfoDialogCommand);
        set.Apply();
    }

    [Outlet]
    UILabel Available { get; set; }

    [Outlet]
    UIButton Info { get; set; }

    [Outlet]
    UILabel Title { get; set; }

    /// <summary>
    /// Each outlet is disposed and set to null; the null check makes a repeat call skip it.
    /// </summary>
    void ReleaseDesignerOutlets()
    {
        if (Available != null)
        {
            Available.Dispose();
            Available = null;
        }

        if (Info != null)
        {
            Info.Dispose();
            Info = null;
        }

        if (Title != null)
        {
            Title.Dispose();
            Title = null;
        }
    }
}
