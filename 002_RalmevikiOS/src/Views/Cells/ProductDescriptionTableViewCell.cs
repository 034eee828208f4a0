/*
 * Shows a product description as HTML, with a button that expands or collapses it, backed by
 * ProductDescriptionCellViewModel. The HTML goes through the base class's Html property. The view
 * model's Expanded flag sets the button title and, through the Expanded setter, transforms the
 * button image and hides or shows the description. Tapping the button runs ToggleExpansionCommand,
 * which flips that flag.
 */
using Foundation;
using Ralmevik.CMS.Core;
using Ralmevik.iOS.Source;
using Ralmevik.iOS.ViewModels.Cells;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Platforms.Ios.Binding;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("ProductDescriptionTableViewCell")]
    public partial class ProductDescriptionTableViewCell : BaseHtmlTableViewCell
    {
        public static readonly NSString Key = new NSString("ProductDescriptionTableViewCell");
        public static readonly UINib Nib;

        /// <summary>
        /// Write-only. Passes the value to TransformImage on the button's image view, then over
        /// half a second hides DescriptionLabel when the value is false and shows it when true.
        /// </summary>
        public bool Expanded
        {
            set
            {
                ExpandButton.ImageView.TransformImage(value);
                UIView.Animate(
                    0.5,
                    () =>
                    {
                        DescriptionLabel.Layer.Hidden = !value;
                    });
            }
        }

        /// <summary>
        /// Loaded once and shared by every instance.
        /// </summary>
        static ProductDescriptionTableViewCell()
        {
            Nib = UINib.FromName("ProductDescriptionTableViewCell", NSBundle.MainBundle);
        }

        protected override void Setup()
        {
            base.Setup();

            // Styling is applied once in Setup, so the bindings below change only the title, not
            // the button's look.
            ExpandButton.ApplyStyling(ElementStyle.RoundedDarkWithNoShadow.ApplyTextTransformation());
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<ProductDescriptionTableViewCell, ProductDescriptionCellViewModel>();

            set.Bind(this).For(v => v.Html).To(vm => vm.ProductDescription);
            // One Expanded value drives both the button title and the Expanded setter, so they
            // stay in agreement.
            set.Bind(ExpandButton).For(v => v.BindTitle()).To(vm => vm.Expanded).WithConversion(new BoolToTitle(), new { positiveText = Strings.DESCRIPTION_EXPANDED, negativeText = Strings.DESCRIPTION_EXPAND });
            set.Bind(this).For(nameof(Expanded)).To(vm => vm.Expanded);
            // Each tap runs the command; the command, not the cell, changes Expanded.
            set.Bind(ExpandButton).For(v => v.BindTouchUpInside()).To(vm => vm.ToggleExpansionCommand);
            
            set.Apply();
        }

        [Outlet]
        UIView ContainerView { get; set; }

        [Outlet]
        UITextView DescriptionLabel { get; set; }

        [Outlet]
        UIButton ExpandButton { get; set; }

        /// <summary>
        /// Disposes each outlet that is still set and clears it.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (ContainerView != null)
            {
                ContainerView.Dispose();
                ContainerView = null;
            }

            if (DescriptionLabel != null)
            {
                DescriptionLabel.Dispose();
                DescriptionLabel = null;
            }

            if (ExpandButton != null)
            {
                ExpandButton.Dispose();
                ExpandButton = null;
            }
        }
    }
}
