/*
 * A table cell that connects a promo label, a container, a root view and a Learn More button as
 * outlets. It implements IAffirmPrequalDelegate, so it can be handed to ValvoDor web view
 * controllers as their delegate. Setup subscribes a handler to the button's TouchUpInside event.
 * That handler, the two private callbacks and DidFailWithError all have empty bodies.
 * ApplyBindings creates a binding set typed against bool and applies it with no bindings.
 */
using Foundation;
using System;
using Ralmevik.iOS.View.Base;
using static Ralmevik.SAL.Constants;
using UIKit;
using ValvoDor;
using MvvmCross.Binding.BindingContext;
using static Ralmevik.iOS.Constants.AnalyticsConstants;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("AffirmPromoTableViewCell")]
    public class AffirmPromoTableViewCell : BaseTableViewCell, IAffirmPrequalDelegate
    {
        protected override void Setup()
        {
            // Setup dereferences LearnMoreButton directly, so the outlet must already be
            // connected; if it is null this line throws NullReferenceException.
            LearnMoreButton.TouchUpInside += LearnMoreButton_TouchUpInside;
        }

        private void LearnMoreButton_TouchUpInside(object sender, EventArgs e)
        {
            
        }

        protected override void ApplyBindings()
        {
            // CreateBindingSet takes the cell type and a view-model type. Here the view-model type
            // is bool, and the set is applied with nothing bound in it.
            var set = this.CreateBindingSet<AffirmPromoTableViewCell, bool>();
            set.Apply();
        }

        /// <summary>
        /// Called by the ValvoDor when its web view fails; an empty body means errors are
        /// silently dropped.
        /// </summary>
        public void DidFailWithError(AffirmBaseWebViewController webViewController, NSError error)
        {
         
        }

        private void BindingContext_DataContextChanged(object sender, EventArgs e)
        {
        }
   
        private void OnAffirmPromotionSuccess(NSAttributedString attrPromoString, NSString promoString, UIViewController controller, NSError error)
        {
        }

        [Outlet]
        UILabel AffirmPromoLabel { get; set; }

        [Outlet]
        UIView Container { get; set; }

        [Outlet]
        UIButton LearnMoreButton { get; set; }

        [Outlet]
        UIView RootView { get; set; }

        /// <summary>
        /// Disposes and nulls the four outlets in turn, skipping any that are already null.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (AffirmPromoLabel != null)
            {
                AffirmPromoLabel.Dispose();
                AffirmPromoLabel = null;
            }

            if (Container != null)
            {
                Container.Dispose();
                Container = null;
            }

            if (LearnMoreButton != null)
            {
                LearnMoreButton.Dispose();
                LearnMoreButton = null;
            }

            if (RootView != null)
            {
                RootView.Dispose();
                RootView = null;
            }
        }
    }
}
