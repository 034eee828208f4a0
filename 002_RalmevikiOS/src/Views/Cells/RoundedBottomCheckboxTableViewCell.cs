/*
 * A table row with a root view, a text label and an image outlet. Setup and ApplyBindings are both
 * empty, so this class applies no rounding and binds no data. Any shape or content has to come
 * from outside this class.
 */
using Foundation;
using Ralmevik.iOS.Common.Extensions;
using Ralmevik.iOS.Common.Utilities;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.ViewModels;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("RoundedBottomCheckboxTableViewCell")]
    public class RoundedBottomCheckboxTableViewCell : BaseTableViewCell
    {
        static RoundedBottomCheckboxTableViewCell()
        {
        }

        protected override void Setup()
        {
        }

        protected override void ApplyBindings() { }

        [Outlet]
        private UIView Root { get; set; }

        [Outlet]
        private UILabel LabelText { get; set; }

        [Outlet]
        private UIImageView Image { get; set; }

        #region Dispose
        private void ReleaseDesignerOutlets()
        {
        }
        #endregion
    }
}
