/*
 * A table cell whose image, label and root view come from a nib through designer outlets. Setup
 * and binding go straight to BaseTableViewCell. The three rounding properties can be set but not
 * read.
 */
using Foundation;
using UIKit;

using Ralmevik.iOS.View.Base;
namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// The Register name is the Objective-C class name that a nib or storyboard uses to create this
    /// cell, so it has to match the name used there.
    /// </summary>
    [Register("RadioButtonTableViewCell")]
    public class RadioButtonTableViewCell : BaseTableViewCell
    {
        static RadioButtonTableViewCell()
        {
        }


        protected override void Setup()
        {
            base.Setup();
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
        }


        public bool RoundCorner
        {
            set
            {

            }
        }

        public bool RoundTop
        {
            set
            {

            }
        }

        public bool RoundBottom
        {
            set
            {

            }
        }

        /// <summary>
        /// Outlets are connected when the nib loads, so they stay null until then.
        /// </summary>
        [Outlet]
        private UIImageView Image { get; set; }

        [Outlet]
        private UILabel Label { get; set; }

        [Outlet]
        private UIView RootView { get; set; }

        private void ReleaseDesignerOutlets()
        {
        }
    }
}
