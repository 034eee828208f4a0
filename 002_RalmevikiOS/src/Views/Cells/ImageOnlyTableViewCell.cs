/*
 * Registers a pool cell with a container view, a pool image, a name label and a settings label and
 * icon. Setup and ApplyBindings have empty bodies, so this class passes no view-model values to
 * these outlets.
 */
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Platforms.Ios.Views;
using MvvmCross.Plugin.Color.Platforms.Ios;
using UIKit;
using Foundation;
using Ralmevik.iOS.View.Base;
using MvvmCross.Base;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("ImageOnlyTableViewCell")]
    public partial class ImageOnlyTableViewCell : BaseTableViewCell
    {
        #region DesignerOutlets

        [Outlet]
        private UIView Container { get; set; }

        /// <summary>
        /// All outlets are private, so only code inside this class can set their contents.
        /// </summary>
        [Outlet]
        private UIImageView PoolImageView { get; set; }

        [Outlet]
        private UILabel PoolName { get; set; }

        [Outlet]
        private UILabel PoolSettingsLabel { get; set; }

        [Outlet]
        private UIImageView SettingIcon { get; set; }

        #endregion DesignerOutlets

        static ImageOnlyTableViewCell() { }

        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
        }

        #region DesignerOutlets
        void ReleaseDesignerOutlets()
        {
        }
        #endregion DesignerOutlets
    }
}
