/*
 * Table view cell for one payment or address detail on the order confirmation screen.
 * ApplyBindings binds a title, three lines and a lazily loaded image to
 * OrderConfirmationDetailCellViewModel. RoundBottom lets the table's code round the lower corners
 * of the Root view, for example on the last cell of a group. ReleaseDesignerOutlets disposes and
 * clears each outlet it finds connected.
 */
using System;
using Foundation;
using MvvmCross.Platforms.Ios.Views;
using Ralmevik.iOS.Views.Cells.MotionSensor;
using Ralmevik.iOS.CustomControls;
using UIKit;
using Ralmevik.Core.iOS.Binding.Target;
using Ralmevik.Core.iOS.Binding.Target.Theme;
using Ralmevik.Core.Util;
using Ralmevik.Core.Control.Label;
using Ralmevik.Core.Control.Temp;
using Ralmevik.Core.Control.Image;
using Ralmevik.Core.Control.View;
using Ralmevik.ViewModel.Cell;
using Ralmevik.Core.Util;
using Ralmevik.ViewModel;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("OrderConfirmationDetailTableViewCell")]
    public class OrderConfirmationDetailTableViewCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        /// <summary>
        /// Write-only property: setting it to 8 assigns 8 to Root's LayerCornerRadiusBottom, and
        /// there is no getter to read the value back.
        /// </summary>
        public int RoundBottom { set => Root.LayerCornerRadiusBottom = value; }

        public OrderConfirmationDetailTableViewCell(IntPtr handle) : base(handle)
        {
        }

        /// <summary>
        /// The payment or address detail: a title, up to three lines and the card image.
        /// </summary>
        protected override void ApplyBindings()
        {
            // Calls the binding extension method by its full name instead of as
            // this.CreateBindingSet; the resulting typed set is the same.
            var set = MvvmCross.Binding.BindingContext.MvxBindingContextOwnerExtensions.CreateBindingSet<OrderConfirmationDetailTableViewCell, Ralmevik.Core.ViewModels.Cells.OrderConfirmationDetailCellViewModel>(this);
            set.Bind(Title).To(vm => vm.Title);
            set.Bind(Line1).To(vm => vm.Line1);
            set.Bind(Line2).To(vm => vm.Line2);
            set.Bind(Line3).To(vm => vm.Line3);
            // Binds the image view's URL, so the view model's Image is treated as an address to
            // load.
            set.Bind(Image).For(v => v.ImageUrl).To(vm => vm.Image);
            set.Apply();
        }

        [Outlet]
        MvxLazyImageLoadingView Image { get; set; }

        [Outlet]
        UILabel Line1 { get; set; }

        [Outlet]
        UILabel Line2 { get; set; }

        [Outlet]
        UILabel Line3 { get; set; }

        /// <summary>
        /// The view whose lower corners RoundBottom sets; it has no binding of its own.
        /// </summary>
        [Outlet]
        UIView Root { get; set; }

        [Outlet]
        UILabel Title { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (Image != null)
            {
                Image.Dispose();
                Image = null;
            }

            if (Line1 != null)
            {
                Line1.Dispose();
                Line1 = null;
            }

            if (Line2 != null)
            {
                Line2.Dispose();
                Line2 = null;
            }

            if (Line3 != null)
            {
                Line3.Dispose();
                Line3 = null;
            }

            if (Root != null)
            {
                Root.Dispose();
                Root = null;
            }

            if (Title != null)
            {
                Title.Dispose();
                Title = null;
            }
        }
    }
}
