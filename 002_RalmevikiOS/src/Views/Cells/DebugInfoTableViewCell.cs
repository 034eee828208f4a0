using Foundation;
using Ralmevik.Core.ViewModel.Analytics;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Registered by class name for dequeue lookups.
    /// </summary>
    [Register(nameof(DebugInfoTableViewCell))]
    public class DebugInfoTableViewCell : BaseTableViewCell
    {
        protected override void ApplyBindings()
        {
            base.ApplyBindings();
        }

        [Outlet]
        UIButton DebugButton { get; set; }

        [Outlet]
        UILabel ExplicitInfoLabel { get; set; }

        /// <summary>
        /// Declared as a text field despite the label-style name, so it accepts the text field API.
        /// </summary>
        [Outlet]
        UITextField ImplicitLabel { get; set; }

        /// <summary>
        /// Null checks let this run more than once without disposing an outlet twice.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (DebugButton != null)
            {
                DebugButton.Dispose();
                DebugButton = null;
            }

            if (ExplicitInfoLabel != null)
            {
                ExplicitInfoLabel.Dispose();
                ExplicitInfoLabel = null;
            }

            if (ImplicitLabel != null)
            {
                ImplicitLabel.Dispose();
                ImplicitLabel = null;
            }
        }
    }
}
