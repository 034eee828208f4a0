using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.Interface;
using Ralmevik.Core.Localization;
using Ralmevik.iOS.View.Base;
using Ralmevik.Utils;
using ObjCRuntime;
using UIKit;

namespace Ralmevik.iOS.Views.Cells;

public partial class ButtonTableViewCell : BaseTableViewCell
{
    /// <summary>
    /// Empty static constructor; removing it changes nothing visible in this code.
    /// </summary>
    static ButtonTableViewCell()
    {
        
    }

    protected override void ApplyBindings()
    {
        var set = this.CreateBindingSet<ButtonTableViewCell, BaseButtonTablewViewCellViewModel>();

        set.Bind(this.Button)
          .For(btn => btn.BindTitle())
          .To(vm => vm.Title)
          .WithConversion(new TranslationToStringTitleCapitalizedValueConverter(), null);

        set.Bind(this.Button).To(vm => vm.ActionCommand);

        set.Bind(this.Button)
          .For(btn => btn.Enabled)
          .To(vm => vm.CanExecute)
          .WithConversion(new ColorButtonEnableConverter(), null);

        set.Bind(this.Button.RoundedCornerButtonColorResource)
          .To(vm => vm.ButtonColorMode)
          .WithConversion(new ColorButtonEnableConverter(), null);

        set.Bind(this.Button.RoundedCornerButtonTextColorResource)
          .To(vm => vm.ButtonTextColorMode)
          .WithConversion(new ColorButtonEnableConverter(), null);

        set.Bind(this.Button)
           .For(view => view.Hidden)
           .To(vm => vm.IsVisible)
           .WithConversion(new InvertedBoolToHiddenValueConverter(), null);

        // Three targets share one source; the two that write the width derive it from the same
        // flag, so the final width does not depend on the order MvvmCross applies them in Apply.
        set.Bind(this)
             .For(nameof(ReduseButtonSize))
             .To(vm => vm.ReduseButtonSize);

        set.Bind(this)
            .For(nameof(SetMargin))
            .To(vm => vm.ReduseButtonSize);

        // Gets the inverse of the shared flag, but its setter does not read the value, so only the
        // update itself matters.
        set.Bind(this)
            .For(nameof(SetLargeMargin))
            .To(vm => vm.ReduseButtonSize)
            .WithConversion(new InvertedBoolConverter(), null);

        set.Apply();
    }

    /// <summary>
    /// Write-only binding target: the bound value is ignored, every set applies 16 point side
    /// margins, then re-enables centering.
    /// </summary>
    public bool SetLargeMargin
    {
        set
        {
            // Centering is turned off while the side constants change and back on after, so it
            // always ends active whatever the value.
            CenterHorizontalConstraint.Active = false;
            LeadingConstraint.Constant = 16f;
            TrailingConstraint.Constant = -16f;
            CenterHorizontalConstraint.Active = true;
        }
    }

    /// <summary>
    /// The active flag follows the value; the width becomes 41 points when true, 164 points when
    /// false.
    /// </summary>
    public bool SetMargin
    {
        set
        {
            CenterHorizontalConstraint.Active = value;
            WidthConstraint.Constant = value ? 41f : 164f;
        }
    }

    /// <summary>
    /// Any set forces centering on; the width is 41 points when true, 164 points when false.
    /// </summary>
    public bool ReduseButtonSize
    {
        set
        {
            CenterHorizontalConstraint.Active = true;
            WidthConstraint.Constant = value ? 41f : 164f;
        }
    }
}
