/*
 * Declares a table view cell with six outlets, which are a container, four labels and an info
 * button, all connected from its designer layout. Register makes the class known to the
 * Objective-C runtime by its own name so that layout can create it.
 */
using Foundation;
using UIKit;
using Ralmevik.iOS.CustomControls;
using MvvmCross.Binding.BindingContext;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(EstimatedRewardsTableViewCell))]
    public class EstimatedRewardsTableViewCell : BaseTableViewCell
    {
        static EstimatedRewardsTableViewCell()
        { 
        }

        protected override void Setup()
        {

		}

        protected override void ApplyBindings()
        {
            // A binding set only takes effect when Apply is called, and it installs only the
            // bindings added between its creation and that call.
            var set = this.CreateBindingSet<EstimatedRewardsTableViewCell, string>();


            set.Apply();
        }

        [Outlet]
        UIView Container { get; set; }

        [Outlet]
        UILabel DisclaimerLabel { get; set; }

        [Outlet]
        UILabel EstimatedLabel { get; set; }

        [Outlet]
        UILabel EstimatedRewardsValueLabel { get; set; }

        [Outlet]
        UILabel FREEShippingAppliedLabel { get; set; }

        [Outlet]
        UIButton RewardInfoButton { get; set; }

        /// <summary>
        /// Disposes each outlet's native wrapper and sets the property to null. The null checks
        /// skip outlets that were never connected and make a second call do nothing.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (Container != null)
            {
                Container.Dispose();
                Container = null;
            }

            if (DisclaimerLabel != null)
            {
                DisclaimerLabel.Dispose();
                DisclaimerLabel = null;
            }

            if (EstimatedLabel != null)
            {
                EstimatedLabel.Dispose();
                EstimatedLabel = null;
            }

            if (EstimatedRewardsValueLabel != null)
            {
                EstimatedRewardsValueLabel.Dispose();
                EstimatedRewardsValueLabel = null;
            }

            if (FREEShippingAppliedLabel != null)
            {
                FREEShippingAppliedLabel.Dispose();
                FREEShippingAppliedLabel = null;
            }

            if (RewardInfoButton != null)
            {
                RewardInfoButton.Dispose();
                RewardInfoButton = null;
            }
        }
    }
}
