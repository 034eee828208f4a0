/*
 * A filter chip for a collection view, with a label and a remove icon. ApplyBindings is empty, so
 * the label's text is not bound in this class.
 */
using Foundation;
using Ralmevik.iOS.Common.Extensions;
using Ralmevik.iOS.Common.Utilities;
using Ralmevik.iOS.Views.Base;
using Ralmevik.iOS.Views.ViewModels;

using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("SelectedFilterCollectionViewCell")]
    public class SelectedFilterCollectionViewCell : BaseCollectionViewCell
    {
        static SelectedFilterCollectionViewCell()
        {
        }

        protected override void Setup()
        {
            // Loads the "removeCircle" image from the bundle and tints it Tertiary30. UIImageView
            // ignores touches by default, so interaction is switched on here so that touch
            // handling attached to the icon can receive taps.
            this.RemoveImage.Image = UIImage.FromBundle("removeCircle").ChangeColor(MaterialDesign.Tertiary30);
            this.RemoveImage.UserInteractionEnabled = true;
        }

        protected override void ApplyBindings() { }

        [Outlet]
        private UILabel Label { get; set; }

        [Outlet]
        private UIImageView RemoveImage { get; set; }

        #region Dispose
		private void ReleaseDesignerOutlets()
		{
        }
		#endregion
	}
}
