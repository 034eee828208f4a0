/*
 * Declares a registered table cell with outlets for a connection status label, a status indicator
 * view and a retry button. Its Setup and ApplyBindings bodies are empty, so this class binds no
 * values or commands to those views.
 */
using Foundation;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(WaterLinkConnectionStatusTableViewCell))]
    public class WaterLinkConnectionStatusTableViewCell : BaseTableViewCell
    {
        static WaterLinkConnectionStatusTableViewCell()
        {
        }

        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
        }

        [Outlet]
        UIButton RetryButton { get; set; }

        [Outlet]
        UIView StatusIndicatorView { get; set; }

        [Outlet]
        UILabel StatusLabel { get; set; }

        void ReleaseDesignerOutlets()
        {
        }
    }
}
