/*
 * Card row with an icon, item text and a chevron image. ApplyBindings fills ItemLabel from
 * IconCardCellViewModel and turns the view model's icon source strings into images with
 * StringToUIImageValueConverter. MoveItemLabelToTop shifts the label through its top constraint.
 * SubItemLabel and CardView receive no value here.
 */
using Ralmevik.iOS.Helpers;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Platforms.Ios.Views;
using MvvmCross.Plugin.Color.Platforms.Ios;
using UIKit;
using Foundation;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Base;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("IconCardTableViewCell")]
    public partial class IconCardTableViewCell : BaseTableViewCell
    {
        #region DesignerOutlets

        [Outlet]
        private UIView CardView { get; set; }

        [Outlet]
        private UIImageView CheveronImageView { get; set; }

        [Outlet]
        private UIImageView IconImageView { get; set; }

        [Outlet]
        private UILabel ItemLabel { get; set; }

        [Outlet]
        private UILabel SubItemLabel { get; set; }

        [Outlet]
        private NSLayoutConstraint ItemLabelTopConstraint { get; set; }

        #endregion DesignerOutlets

        static IconCardTableViewCell() { }

        protected override void Setup()
        {
        }

        /// <summary>
        /// Write-only: true sets the item label's top constraint to 15 points and false sets it to
        /// 25, so the label sits 10 points higher when true. It is not among the bindings below, so
        /// the constraint keeps its layout value until something assigns this.
        /// </summary>
        public bool MoveItemLabelToTop
        {
            set => ItemLabelTopConstraint.Constant = value ? 15 : 25;
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<IconCardTableViewCell, Ralmevik.Core.ViewModels.Cells.IconCardCellViewModel>();
            set.Bind(ItemLabel).For(v => v.Text).To(vm => vm.ItemText);
            // The primary source feeds the left icon and the secondary source feeds the chevron.
            // Both go through the same string-to-image converter.
            set.Bind(IconImageView).For(v => v.Image).To(vm => vm.PrimaryIconSource).WithConversion(StringToUIImageValueConverter.Instance);
            set.Bind(CheveronImageView).For(v => v.Image).To(vm => vm.SecondaryIconSource).WithConversion(StringToUIImageValueConverter.Instance);
            set.Apply();
        }

        #region DesignerOutlets
        void ReleaseDesignerOutlets()
        {
        }
        #endregion DesignerOutlets
    }
}
