/*
 * Cell made of one button whose image, title and tap command all come from
 * ImageButtonCellViewModel.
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
    [Register("ImageButtonTableViewCell")]
    public partial class ImageButtonTableViewCell : BaseTableViewCell
    {
        #region DesignerOutlets

        [Outlet]
        private UIButton ImageButton { get; set; }

        #endregion DesignerOutlets

        static ImageButtonTableViewCell() { }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<ImageButtonTableViewCell, Ralmevik.Core.ViewModels.Cells.ImageButtonCellViewModel>();
            // The view model carries an image name, which ImageNameValueConverter turns into a
            // UIImage. The binding targets ButtonImage by name because that property has only a
            // setter.
            set.Bind(this).For(nameof(ButtonImage)).To(vm => vm.ImageName).WithConversion(ImageNameValueConverter.Instance);
            set.Bind(ImageButton).For(v => v.BindTitle()).To(vm => vm.Title);
            // Binding the button without For attaches the command to its default tap event.
            set.Bind(ImageButton).To(vm => vm.ActionCommand);
            set.Apply();
        }

        /// <summary>Binding target: the button's image.</summary>
        public UIImage ButtonImage { set => ImageButton.SetImage(value, UIControlState.Normal); }

        #region DesignerOutlets
        void ReleaseDesignerOutlets()
        {
        }
        #endregion DesignerOutlets
    }
}
