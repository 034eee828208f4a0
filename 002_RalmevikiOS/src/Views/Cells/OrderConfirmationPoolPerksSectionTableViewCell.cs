/*
 * Table view cell for the rewards section of the order confirmation: a card view and five labels,
 * covering a thank-you line, an estimated-rewards heading, two notices and a points figure. Both
 * Setup and ApplyBindings are empty overrides, so this class neither styles the outlets nor binds
 * them to a view model. The labels show only what the native layout or some other code puts in
 * them. ReleaseDesignerOutlets disposes each connected outlet and clears its property.
 */
using System;
using UIKit;
using Foundation;
using Ralmevik.iOS.Views.Cells.MotionSensor;
using Ralmevik.Core.iOS.Binding.Target;
using Ralmevik.Core.iOS.Binding.Target.Theme;
using Ralmevik.Core.Control.Bar;
using Ralmevik.Core.Control.Button;
using Ralmevik.Core.Util;
using Ralmevik.Core.Util;
using Ralmevik.Core.Control.Label.Point;
using Ralmevik.Core.Control.Label;
using Ralmevik.Core.Control.Task;
using Ralmevik.Core.Control.View;
using Ralmevik.Core.Control.Temp;
using Ralmevik.ViewModel.Cell;
using static Ralmevik.Core.Util.Observables;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("OrderConfirmationPoolPerksSectionTableViewCell")]
    public class OrderConfirmationPoolPerksSectionTableViewCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public OrderConfirmationPoolPerksSectionTableViewCell(IntPtr handle) : base(handle)
        {
        }

        /// <summary>
        /// Empty override: this cell adds no setup of its own to the base cell's.
        /// </summary>
        protected override void Setup()
        {


        }

        /// <summary>
        /// Empty override: no view model property is bound to any outlet, so the points label is
        /// not updated from here.
        /// </summary>
        protected override void ApplyBindings()
        {

        }

        /// <summary>
        /// Container view for the section's labels; it is neither bound nor styled in this class.
        /// </summary>
        [Outlet]
        UIView CardView { get; set; }

        [Outlet]
        UILabel ThankYouLabel { get; set; }

        [Outlet]
        UILabel EstimatedRewardsEarnedLabel { get; set; }

        [Outlet]
        UILabel WillApplyThemLabel { get; set; }

        [Outlet]
        UILabel EstimatedRewardsMayNotLabel { get; set; }

        [Outlet]
        UILabel RewardsEarnedPointsLabel { get; set; }

        /// <summary>
        /// Skips any outlet that is still null, and otherwise disposes it and sets it to null, in
        /// the same order the outlets are declared.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (CardView != null)
            {
                CardView.Dispose();
                CardView = null;
            }

            if (ThankYouLabel != null)
            {
                ThankYouLabel.Dispose();
                ThankYouLabel = null;
            }

            if (EstimatedRewardsEarnedLabel != null)
            {
                EstimatedRewardsEarnedLabel.Dispose();
                EstimatedRewardsEarnedLabel = null;
            }

            if (WillApplyThemLabel != null)
            {
                WillApplyThemLabel.Dispose();
                WillApplyThemLabel = null;
            }

            if (EstimatedRewardsMayNotLabel != null)
            {
                EstimatedRewardsMayNotLabel.Dispose();
                EstimatedRewardsMayNotLabel = null;
            }

            if (RewardsEarnedPointsLabel != null)
            {
                RewardsEarnedPointsLabel.Dispose();
                RewardsEarnedPointsLabel = null;
            }
        }
    }
}
