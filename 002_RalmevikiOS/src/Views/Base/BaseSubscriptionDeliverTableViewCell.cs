/*
 * Table cell registered with Objective-C under its class name, with outlets for a radio button
 * image and a title label. ApplyBindings runs the base bindings but logs any exception rather than
 * throwing it.
 */
using CoreGraphics;
using Ralmevik.Core.Tools.Logging;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.ViewModels.Base;
using Ralmevik.iOS.Tools.Constants;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using System;
using UIKit;
using Foundation;

namespace Ralmevik.iOS.Views.Base
{
    [Register(nameof(BaseSubscriptionDeliverTableViewCell))]
    public class BaseSubscriptionDeliverTableViewCell : BaseTableViewCell
    {
        [Outlet]
        UIImageView RadioButton { get; set; }
        
        [Outlet]
        UILabel TitleLabel { get; set; }

        static BaseSubscriptionDeliverTableViewCell()
        {
            UINib.FromName("BaseSubscriptionDeliverTableViewCell", NSBundle.MainBundle);
        }

        protected override void ApplyBindings()
        {
            try
            {
                base.ApplyBindings();
            }
            catch (Exception ex)
            {
                // A binding failure is logged and swallowed, so this cell is left without those
                // bindings rather than stopping the table from loading.
                LoggerService.Error("SubscriptionCell ApplyBindings", ex);
            }
        }

        /// <summary>
        /// Disposes both outlets, so they are unusable after this call.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            RadioButton.Dispose();
            TitleLabel.Dispose();
        }
    }
}
