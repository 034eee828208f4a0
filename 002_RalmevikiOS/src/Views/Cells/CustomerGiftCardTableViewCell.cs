/*
 * Shows one gift card row bound to CustomerGiftCardCellViewModel. Its labels take the balance,
 * detail, type and expiration, and IsSelected restyles the checkbox and the container through
 * FormFactorConverter. The model's BottomMargin reaches the BottomConstraints outlet through the
 * write-only BottomMargin property.
 */
using System;
using CoreGraphics;
using System.Drawing;
using FFImageLoading.Cirrious;
using FFImageLoading.Helpers;
using Foundation;
using Ralmevik.Common;
using Ralmevik.Core.Services;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.DataSource;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.SAL.Services;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Binding.BindingContext;
using UIKit;
using Ralmevik.iOS.Filters;
using MvvmCross.Commands;
using Ralmevik.SAL.Entities.Cart;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("CustomerGiftCardTableViewCell")]
    public partial class CustomerGiftCardTableViewCell : BaseTableViewCell
    {

        /// <summary>
        /// Copies the bound value straight into the constraint, so a BottomMargin of 12 gives a
        /// 12-point bottom gap.
        /// </summary>
        public int BottomMargin
        {
            set
            {
                BottomConstraints.Constant = value;
            }
        }

        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<CustomerGiftCardTableViewCell, Core.ViewModels.Cells.CustomerGiftCardCellViewModel>();

            set.Bind(Balance).For(v => v.Text).To(vm => vm.AmountRemaining);
            set.Bind(CardDetail).For(v => v.Text).To(vm => vm.Detail);
            set.Bind(CardType).For(v => v.Text).To(vm => vm.TypeDescription);
            set.Bind(Expiration).For(v => v.Text).To(vm => vm.FormattedExpiration);
            // HideExpiration is bound to Hidden with no converter, so true hides the expiration
            // label directly.
            set.Bind(Expiration).For(v => v.Hidden).To(vm => vm.HideExpiration);

            // Every cell shows the same gift-card image.
            SelectedCardImage.Image = UIImage.FromBundle("giftCard");


            // IsSelected feeds four view properties, and each binding gets its own
            // FormFactorConverter instance built with its own arguments.
            set.Bind(CheckboxView).For(v => v.BackgroundColor).To(vm => vm.IsSelected).WithConversion(new FormFactorConverter(true,false));

            set.Bind(CellContainer).For(v => v.BackgroundColor).To(vm => vm.IsSelected).WithConversion(new FormFactorConverter(true,false));
            set.Bind(CellContainer).For(v => v.Layer.BorderWidth).To(vm => vm.IsSelected).WithConversion(new FormFactorConverter());
            set.Bind(CellContainer).For(v => v.Layer.CornerRadius).To(vm => vm.IsSelected).WithConversion(new FormFactorConverter(6, 6, true));

                set.Bind(this)
                                .For("BottomMargin")
                                .To(vm => vm.BottomMargin);
            set.Apply();
    }
}
}
