/*
 * A selectable row showing a title and an image from SelectionCellViewModel. A write-only
 * StartMargin sets how far the content is indented from the leading edge. The image path arrives
 * as SelectedImage and passes through StringToImageConvertor before it reaches the image view.
 */
using Foundation;
using Ralmevik.iOS.Common.Extensions;
using Ralmevik.iOS.Common.Utilities;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.ViewModels;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("SelectionTableViewCell")]
    public class SelectionTableViewCell : BaseTableViewCell
    {
        /// <summary>
        /// Write-only; the value goes straight into the leading constraint's constant, so a value
        /// of 16 places the content 16 points in from the leading edge.
        /// </summary>
        public int StartMargin 
        {
            set
            {
                this.LeadingConstraint.Constant = value;
            }
        }

		static SelectionTableViewCell()
        {
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<SelectionTableViewCell, SelectionCellViewModel>();
            // Title here is the label outlet, and it is bound to the view model's Title text.
            set.Bind(this.Title).To(vm => vm.Title);
            // The image shows the option's checkbox or radio mark, checked when it is selected.
            set.Bind(this.Image).For(v => v.Image).To(vm => vm.SelectedImage).WithConversion<StringToImageConvertor>();
            set.Apply();
        }

        [Outlet]
        private UIImageView Image { get; set; }

        [Outlet]
        private NSLayoutConstraint LeadingConstraint { get; set; }

        [Outlet]
        private UILabel Title { get; set; }

        #region Dispose
		private void ReleaseDesignerOutlets()
		{
        }
		#endregion
	}
}
