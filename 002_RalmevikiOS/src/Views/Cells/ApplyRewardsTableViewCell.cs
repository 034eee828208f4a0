/*
 * A table cell for entering a rewards amount. ApplyBindings connects a title label, a formatted
 * amount field with its placeholder, and a rounded apply button to an ApplyRewardsCellViewModel.
 * Text typed into the field flows back to the view model's Amount, and a tap on the button runs
 * ApplyRewardsCommand.
 */
using Foundation;
using  Ralmevik.iOS.Constants;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;
using UIKit;
using static Ralmevik.SAL.Constants;

using Ralmevik.iOS;
using CoreGraphics;
using MvvmCross.Commands;
using Ralmevik.iOS.Extension;
using Ralmevik.DTO.Enum;
using MvvmCross.Binding.BindingContext;
using Ralmevik.DTO;
using Ralmevik.DTO.Response.Profile;
using static Ralmevik.iOS.Constants.AnalyticsConstants;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("ApplyRewardsTableViewCell")]
    public class ApplyRewardsTableViewCell : BaseTableViewCell
    {
        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<ApplyRewardsTableViewCell, Ralmevik.Core.ViewModels.Cells.ApplyRewardsCellViewModel>();
            set.Bind(EntryTitle).To(vm => vm.EntryTitle);
            // A text field's default binding target is its Text, which MvvmCross binds two-way, so
            // edits reach Amount and changes to Amount refill the field.
            set.Bind(AmountEntry).To(vm => vm.Amount);
            set.Bind(AmountEntry).For(v => v.Placeholder).To(vm => vm.PlaceHolder);
            // The caption is bound through the named UIButton_Title property binding, which sets
            // the button's title text. The next line binds the button's default target, its tap,
            // to the command.
            set.Bind(ApplyButton).For(MvvmCross.Platforms.Ios.Binding.MvxIosPropertyBinding.UIButton_Title).To(vm => vm.AddTitle);
            set.Bind(ApplyButton).To(vm => vm.ApplyRewardsCommand);
            set.Apply();
        }

        [Outlet]
        FormatTextField AmountEntry { get; set; }

        [Outlet]
        Ralmevik.iOS.CustomControls.RoundedCornerButton ApplyButton { get; set; }

        [Outlet]
        UILabel EntryTitle { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (AmountEntry != null)
            {
                AmountEntry.Dispose();
                AmountEntry = null;
            }

            if (ApplyButton != null)
            {
                ApplyButton.Dispose();
                ApplyButton = null;
            }

            if (EntryTitle != null)
            {
                EntryTitle.Dispose();
                EntryTitle = null;
            }
        }
    }
}
