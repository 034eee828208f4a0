/*
 * Promotion row bound to a PerkPromoCellViewModel. The details, title and icon come straight from
 * view model properties. The container background and the icon background come from named
 * converters that receive the whole view model.
 */
using Ralmevik.Core.ViewModels.Cell;
using Ralmevik.iOS.View.Base;
using Foundation;
using MvvmCross.Binding.BindingContext;
using UIKit;
using MvvmCross.Plugin.Color.Platforms.Ios;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("PerkPromoTableViewCell")]
    public class PerkPromoTableViewCell : BaseTableViewCell
    {
        static PerkPromoTableViewCell()
        {
        }

        protected override void Setup()
        {
            base.Setup();
            // A zero separator inset runs the separator line across the full width of the cell.
            SeparatorInset = UIEdgeInsets.Zero;
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            var bindingSet = this.CreateBindingSet<PerkPromoTableViewCell, PerkPromoCellViewModel>();
            // Binding to vm itself lets the BackgroundColor converter see the whole view model
            // rather than one property.
            bindingSet.Bind(ContainerView).For(v => v.BackgroundColor).To(vm => vm).WithConversion("BackgroundColor");
            bindingSet.Bind(DetailsLabel).For(x => x.Text).To(x => x.Details);
            // IconImage is bound without For, so Icon goes to the default binding target
            // registered for that view type.
            bindingSet.Bind(IconImage).To(x => x.Icon);
            bindingSet.Bind(IconImage).For(v => v.BackgroundColor).To(x => x).WithConversion("DefaultPromoImageBackgroundColor");
            bindingSet.Bind(TitleLabel).For(x => x.Text).To(x => x.Title);
            bindingSet.Apply();
        }

        [Outlet]
        private UIView ContainerView { get; set; }

        [Outlet]
        private UILabel DetailsLabel { get; set; }

        [Outlet]
        private UIImageView IconImage { get; set; }

        [Outlet]
        private UILabel TitleLabel { get; set; }

        /// <summary>
        /// Each outlet is disposed and then nulled, so a repeated call skips outlets already
        /// released.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (ContainerView != null)
            {
                ContainerView.Dispose();
                ContainerView = null;
            }

            if (DetailsLabel != null)
            {
                DetailsLabel.Dispose();
                DetailsLabel = null;
            }

            if (IconImage != null)
            {
                IconImage.Dispose();
                IconImage = null;
            }

            if (TitleLabel != null)
            {
                TitleLabel.Dispose();
                TitleLabel = null;
            }
        }
    }
}
