/*
 * Option row in an image dropdown. It binds the label to the option's value, hides the check image
 * by the view model's flag, and marks the root view selected when the option is chosen.
 */
using Foundation;
using Ralmevik.Core.Settings;
using Ralmevik.iOS.Settings;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(DropDownImageOptionTableViewCell))]
    public class DropDownImageOptionTableViewCell : BaseTableViewCell
    {
        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<DropDownImageOptionTableViewCell, Ralmevik.Core.ViewModels.Cells.DropDownOptionImageCellViewModel>();
            set.Bind(Title).To(x => x.Value);
            // Hidden is bound straight to the view model's Hidden, with no inversion.
            set.Bind(CheckImage).For(v => v.Hidden).To(x => x.Hidden);
            // The target is named by string, so it is resolved against CellRoot only at run time.
            set.Bind(CellRoot).For("Selected").To(x => x.Chosen);

            set.Apply();
        }

        [Outlet]
        UIView CellRoot { get; set; }

        [Outlet]
        UIImageView CheckImage { get; set; }

        [Outlet]
        UILabel Title { get; set; }

        /// <summary>
        /// Disposes and nulls each outlet that is set.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (CellRoot != null)
            {
                CellRoot.Dispose();
                CellRoot = null;
            }

            if (CheckImage != null)
            {
                CheckImage.Dispose();
                CheckImage = null;
            }

            if (Title != null)
            {
                Title.Dispose();
                Title = null;
            }
        }
    }
}
