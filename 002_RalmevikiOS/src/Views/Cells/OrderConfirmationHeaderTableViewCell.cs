/*
 * Table view cell that heads the order confirmation screen. ApplyBindings binds the Title and
 * Subtitle labels to OrderConfirmationHeaderCellViewModel. A third label, SecondLine, is connected
 * as an outlet but is never bound, so it shows only what the layout gives it.
 * ReleaseDesignerOutlets disposes all three labels.
 */
using System;
using Foundation;
using MvvmCross.Platforms.Ios.Views;
using UIKit;
using CoreGraphics;
using Ralmevik.ViewModel;
using Ralmevik.Core.iOS.Binding.Target;
using Ralmevik.Core.iOS.Binding.Target.Theme;
using Ralmevik.Core.Util;
using Ralmevik.Core.Control.Label;
using Ralmevik.Core.Control.View;
using Ralmevik.Core.Control.Temp;
using Ralmevik.ViewModel.Cell;
using Ralmevik.Core.Util;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("OrderConfirmationHeaderTableViewCell")]
    public class OrderConfirmationHeaderTableViewCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public OrderConfirmationHeaderTableViewCell(IntPtr handle) : base(handle)
        {
        }

        protected override void ApplyBindings()
        {
            // Only two of the three labels get a binding here; SecondLine gets none.
            var set = MvvmCross.Binding.BindingContext.MvxBindingContextOwnerExtensions.CreateBindingSet<OrderConfirmationHeaderTableViewCell, Ralmevik.Core.ViewModels.Cells.OrderConfirmationHeaderCellViewModel>(this);
            set.Bind(Title).To(vm => vm.Title);
            set.Bind(Subtitle).To(vm => vm.Subtitle);
            set.Apply();
        }

        /// <summary>
        /// Not bound in ApplyBindings, so it keeps its text from the layout.
        /// </summary>
        [Outlet]
        UILabel SecondLine { get; set; }

        [Outlet]
        UILabel Subtitle { get; set; }

        [Outlet]
        UILabel Title { get; set; }

        /// <summary>
        /// Each label is disposed only if it is connected, and then set to null.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (SecondLine != null)
            {
                SecondLine.Dispose();
                SecondLine = null;
            }

            if (Subtitle != null)
            {
                Subtitle.Dispose();
                Subtitle = null;
            }

            if (Title != null)
            {
                Title.Dispose();
                Title = null;
            }
        }
    }
}
