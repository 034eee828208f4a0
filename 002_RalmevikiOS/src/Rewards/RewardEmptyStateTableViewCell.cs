/*
 * Shows an empty-state row, binding its title and subtitle text to a
 * RewardEmptyStateCellViewModel; the image outlet is not bound. Only ApplyBindings is overridden,
 * and BaseTableViewCell calls it from AwakeFromNib.
 */
using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Rewards;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Rewards
{
    [Register("RewardEmptyStateTableViewCell")]
    public class RewardEmptyStateTableViewCell : BaseTableViewCell
    {
        static RewardEmptyStateTableViewCell()
        {
        }

        protected override void ApplyBindings()
        {
            // Typed to RewardEmptyStateCellViewModel, so TitleLabelText and SubTextLabelText are
            // checked against it at compile time.
            var set = this.CreateBindingSet<RewardEmptyStateTableViewCell, Ralmevik.Core.ViewModels.Cells.RewardEmptyStateCellViewModel>();
            set.Bind(EmtpyStateTitleLabel).For(x => x.Text).To(x => x.TitleLabelText);
            set.Bind(EmptyStateSubTitleLabel).For(x => x.Text).To(x => x.SubTextLabelText);
            // Neither label is updated until Apply runs.
            set.Apply();
        }

        #region Outlets
#pragma warning disable 0169, 0414, 0649
        [Outlet]
        UIImageView EmptyStateImageView { get; set; }
        [Outlet]
        UILabel EmptyStateSubTitleLabel { get; set; }
        [Outlet]
        UILabel EmtpyStateTitleLabel { get; set; }
#pragma warning restore 0169, 0414, 0649
        #endregion

        void ReleaseDesignerOutlets()
        {
        }
    }
}
