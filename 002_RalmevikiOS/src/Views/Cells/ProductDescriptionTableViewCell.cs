using Foundation;
using Ralmevik.CMS.Core;
using Ralmevik.iOS.Source;
using Ralmevik.iOS.ViewModels.Cells;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;
using Ralmevik.Core.Tools;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Table cell for an HTML product description that opens and closes with a button.
    /// </summary>
    [Register("ProductDescriptionTableViewCell")]
    public class ProductDescriptionTableViewCell : BaseHtmlTableViewCell
    {
        public static readonly NSString Key = new NSString("ProductDescriptionTableViewCell");
        public static readonly UINib Nib;

        /// <summary>
        /// Write-only; turns the button's image and fades the description in or out over 0.5
        /// seconds.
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
                        // Hiding the layer leaves the text view in the layout, so its space is not
                        // given up by this change alone.
                        DescriptionLabel.Layer.Hidden = !value;
                    });
            }
        }

        /// <summary>
        /// The nib is loaded once per type and shared by every instance.
        /// </summary>
        static ProductDescriptionTableViewCell()
        {
            Nib = UINib.FromName("ProductDescriptionTableViewCell", NSBundle.MainBundle);
        }

        protected override void Setup()
        {
            base.Setup();

            ExpandButton.ApplyStyling(ElementStyle.RoundedDarkWithNoShadow.ApplyTextTransformation());
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<ProductDescriptionTableViewCell, ProductDescriptionTableViewCellModel>();

            set.Bind(this).For("Html").To(vm => vm.Description);
            // One IsExpanded value drives both the button title and the Expanded setter, so they
            // stay in agreement.
            set.Bind(ExpandButton).To(vm => vm.IsExpanded).WithConversion(new BoolToTitle(), new { positiveText = Strings.DESCRIPTION_EXPANDED, negativeText = Strings.DESCRIPTION_EXPAND });
            set.Bind(this).For(v => v.Expanded).To(vm => vm.IsExpanded);
            
            set.Apply();
        }

        [Outlet]
        UIView ContainerView { get; set; }

        [Outlet]
        UITextView DescriptionLabel { get; set; }

        [Outlet]
        UIButton ExpandButton { get; set; }

        /// <summary>
        /// Disposes each outlet and clears it so a repeated call does nothing.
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
