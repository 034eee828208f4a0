/*
 * Draws a horizontal separator row whose color, hidden state, thickness and margins come from
 * CustomHorizontalSeparatorViewModel. Three write-only properties act as binding targets: Margin
 * and RoundBottom are bound in ApplyBindings, and NeedMargin is not bound here. Each one sets the
 * leading and trailing constraints to 15 points on its trigger value and never resets them.
 * RoundBottom also rounds the bottom corners of Background and records its value in isRoundBottom.
 */
using CoreGraphics;
using MvvmCross.Platforms.Ios.Binding.Views;
using Foundation;
using Ralmevik.Core.Services;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Binding.BindingContext;
using UIKit;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
    [Foundation.Register("CustomHorizontalSeparatorTableViewCell")]
    public partial class CustomHorizontalSeparatorTableViewCell : BaseTableViewCell
    {
        /// <summary>
        /// Separator row whose color, transparency, side margins, rounded bottom and thickness
        /// come from the cell model.
        /// </summary>
        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<CustomHorizontalSeparatorTableViewCell, CustomHorizontalSeparatorViewModel>();

            set.Bind(Background).For(v => v.BackgroundColor).To(vm => vm.BackgroundColor).WithConversion(new BackgroundColorTypeConverter());

            set.Bind(Background).For(v => v.Hidden).To(vm => vm.BackgroundTransparent).WithConversion(new BoolToHiddenConverter());

            // Binds to the RoundBottom property; its setter below stores the value in isRoundBottom
            // and applies the rounded bottom.
            set.Bind(this).For("RoundBottom").To(vm => vm.RoundBottom);

            // When IsTableFooter is true, the Margin setter applies 15-point side margins. False
            // leaves the current constants as they are.
            set.Bind(this)
            .For("Margin")
            .To(vm => vm.IsTableFooter);

            // The separator's thickness.
            set.Bind(HeightConstraint).For(v => v.Constant).To(vm => vm.SeparatorHeight);

            // This runs before Apply, so isRoundBottom still holds the value from an earlier
            // RoundBottom assignment, or its initial 0. The value bound here arrives afterwards
            // through the RoundBottom setter.
            if (isRoundBottom == 1)
            {
                MarginLeading.Constant = 15;
                MarginTrailling.Constant = 15;

                Background.Layer.CornerRadius = 6;
                Background.ClipsToBounds = true;
                // In UIKit's y-down layout, MinXMaxY and MaxXMaxY are the bottom-left and
                // bottom-right corners, so only the bottom is rounded, with radius 6.
                // ClipsToBounds makes the background clip to that rounding.
                Background.Layer.MaskedCorners = CoreAnimation.CACornerMask.MinXMaxYCorner | CoreAnimation.CACornerMask.MaxXMaxYCorner;
            }
            set.Apply();
        }

        public bool Margin
        {
            set
            {
                if (value)
                {
                    MarginLeading.Constant = 15;
                    MarginTrailling.Constant = 15;
                }
            }
        }

        /// <summary>
        /// Only the value 1 applies the margins; 0 or any other value leaves them unchanged.
        /// </summary>
        public int NeedMargin
        {
            set
            {
                if (value == 1)
                {
                    MarginLeading.Constant = 15;
                    MarginTrailling.Constant = 15;
                }
            }
        }

        /// <summary>
        /// Holds the last value given to RoundBottom, which ApplyBindings reads. It starts at 0.
        /// </summary>
        int isRoundBottom = 0;
        public int RoundBottom
        {
            set
            {
                isRoundBottom = value;
                if (isRoundBottom == 1)
                {
                    MarginLeading.Constant = 15;
                    MarginTrailling.Constant = 15;

                    Background.Layer.CornerRadius = 6;
                    Background.ClipsToBounds = true;
                    Background.Layer.MaskedCorners = CoreAnimation.CACornerMask.MinXMaxYCorner | CoreAnimation.CACornerMask.MaxXMaxYCorner;
                }
            }
        }
    }
}
