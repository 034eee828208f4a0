/*
 * Table cell for the Affirm option in the order summary, with an info button and two label
 * outlets. It also implements IAffirmPrequalDelegate. It binds no view-model values: ApplyBindings
 * only subscribes to DataContextChanged. That handler, DidFailWithError and
 * OnAffirmPromotionSuccess take no action.
 */
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Affirm;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Storyboard;
using System;
using ValvoDor;
using Foundation;
using UIKit;
using Ralmevik.Core.ViewModels.Order;

namespace Ralmevik.iOS.Views.Cells
{
    [Foundation.Register("OrderSummaryAffirmTableViewCell")]
    public class OrderSummaryAffirmTableViewCell : BaseTableViewCell, IAffirmPrequalDelegate
    {
        [Outlet]
        UIButton InfoButton { get; set; }

        [Outlet]
        UILabel PayAsLowLabel { get; set; }

        [Outlet]
        UILabel SelectAffirmLabel { get; set; }

        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
            // Each call adds another subscription, since += does not check whether the handler is
            // already attached.
            BindingContext.DataContextChanged += BindingContext_DataContextChanged;
        }

        private void BindingContext_DataContextChanged(object sender, EventArgs e)
        {
        }

        public void DidFailWithError(AffirmBaseWebViewController webViewController, NSError error)
        {
        }

        private void OnAffirmPromotionSuccess(NSAttributedString attrPromoString, NSString promoString, UIViewController controller, NSError error)
        {
        }

        /// <summary>
        /// Disposes and nulls each of the three outlets that is set.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (InfoButton != null)
            {
                InfoButton.Dispose();
                InfoButton = null;
            }

            if (PayAsLowLabel != null)
            {
                PayAsLowLabel.Dispose();
                PayAsLowLabel = null;
            }

            if (SelectAffirmLabel != null)
            {
                SelectAffirmLabel.Dispose();
                SelectAffirmLabel = null;
            }
        }
    }
}
