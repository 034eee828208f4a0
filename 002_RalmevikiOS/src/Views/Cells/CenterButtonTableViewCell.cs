using Ralmevik.DTO;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.CustomControls;
using Foundation;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Cell holding one centred rounded button, registered under this name for the native layout.
    /// </summary>
    [Register("CenterButtonTableViewCell")]
    public class CenterButtonTableViewCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        /// <summary>
        /// ApplyBindings is intentionally empty.
        /// </summary>
        static CenterButtonTableViewCell() { }
        protected override void ApplyBindings()
        {

        }
        #region private properties


        [global::Foundation.Outlet]
        [global::Foundation.Connect("CenterButton")]
        private Ralmevik.iOS.CustomControls.RoundedCornerButton CenterButton { get; set; }
        /// <summary>
        /// Empty, so no outlet is released here.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
        }
        #endregion

    }
}
