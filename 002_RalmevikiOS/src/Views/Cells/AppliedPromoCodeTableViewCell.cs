/*
 * A table cell for a promo code that is already applied. It binds a title whose text and color
 * come from an AppliedPromoCodeCellViewModel, a remove label and button, and a separator whose
 * visibility follows the view model. It also binds the root view's corner radius. CornerRadius is
 * a write-only property that exists so the binding set can target it by name and pass the value on
 * to Root's layer.
 */
using Foundation;
using Ralmevik.iOS.ViewModels.Cart;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.Extension;
using Ralmevik.iOS.View.Base;
using static Ralmevik.SAL.Constants;
using MvvmCross.Commands;
using UIKit;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Plugin.Color.Platforms.Ios;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("AppliedPromoCodeTableViewCell")]
    public class AppliedPromoCodeTableViewCell : BaseTableViewCell
    {
       
        /// <summary>
        /// This property is write-only. Each value bound to it goes straight to
        /// Root.Layer.CornerRadius, widened from int to the layer's floating-point radius.
        /// </summary>
        public int CornerRadius
        {
            set
            {
                Root.Layer.CornerRadius = value;
            }
        }

        protected override void Setup()
        {
            // Root starts with a transparent background; Setup sets no other color for it.
            Root.BackgroundColor = UIColor.Clear;
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<AppliedPromoCodeTableViewCell, AppliedPromoCodeCellViewModel>();
            set.Bind(Title).To(vm => vm.Title);
            // MvxNativeColorValueConverter turns the view model's color value into a UIColor
            // before it reaches TextColor.
            set.Bind(Title).For(v => v.TextColor).To(vm => vm.TextColor).WithConversion<MvxNativeColorValueConverter>();
            set.Bind(RemoveLabel).To(vm => vm.RemoveTitle);
            set.Bind(Remove).To(vm => vm.RemoveCommand);
            // BindVisible maps the boolean ShowSeperator onto the view's visibility, so false
            // hides the separator and true shows it.
            set.Bind(Seperator).For(v => v.BindVisible()).To(vm => vm.ShowSeperator);
            // RoundBottom reaches the CornerRadius setter above through the property's name, so
            // the view model's value becomes Root's layer corner radius.
            set.Bind(this).For(nameof(CornerRadius)).To(vm => vm.RoundBottom);
            set.Apply();
        }

        [Outlet]
        UILabel AppliedLabel { get; set; }

        [Outlet]
        UIButton Remove { get; set; }

        [Outlet]
        UILabel RemoveLabel { get; set; }

        [Outlet]
        UIView Root { get; set; }

        [Outlet]
        UIView Seperator { get; set; }

        [Outlet]
        UILabel Title { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (AppliedLabel != null)
            {
                AppliedLabel.Dispose();
                AppliedLabel = null;
            }

            if (Remove != null)
            {
                Remove.Dispose();
                Remove = null;
            }

            if (RemoveLabel != null)
            {
                RemoveLabel.Dispose();
                RemoveLabel = null;
            }

            if (Root != null)
            {
                Root.Dispose();
                Root = null;
            }

            if (Seperator != null)
            {
                Seperator.Dispose();
                Seperator = null;
            }

            if (Title != null)
            {
                Title.Dispose();
                Title = null;
            }
        }
    }
}
