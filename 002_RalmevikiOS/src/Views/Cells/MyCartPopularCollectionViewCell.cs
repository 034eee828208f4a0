/*
 * Collection cell showing one popular product. Setup rounds the product image to a 16-point radius
 * and gives the name a caption font, and ApplyBindings fills the name and image from
 * MyCartPopularCellViewModel.
 */
using System.CodeDom.Compiler;

using Foundation;
using MvvmCross.Binding.BindingContext;
using UIKit;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Views.Base;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
	[Register("MyCartPopularCollectionViewCell")]
	public class MyCartPopularCollectionViewCell : BaseCollectionViewCell
	{
		static MyCartPopularCollectionViewCell()
		{
		}

		protected override void Setup()
		{
			base.Setup();

            ProductImageView.Layer.CornerRadius  = 16;
            // MasksToBounds is needed so the corner radius clips the image content as well as the
            // layer background.
            ProductImageView.Layer.MasksToBounds = true;

            // PreferredCaption1 is the Dynamic Type caption style, sized for the user's text size
            // setting at the moment Setup runs.
            ProductNameLabel.Font =  UIFont.PreferredCaption1;


			UpdateConstraints();
			LayoutIfNeeded();
		}

		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<MyCartPopularCollectionViewCell, MyCartPopularCellViewModel>();
			set.Bind(ProductNameLabel).To(vm => vm.ProductName);
			// The image view loads lazily from ProductImage, so a cell being reused can
			// briefly show its old image.
			set.Bind(ProductImageView).To(vm => vm.ProductImage);
			set.Apply();
		}

		[Outlet]
		private MvxLazyImageLoadingView ProductImageView { get; set; }

		[Outlet]
		private UILabel ProductNameLabel { get; set; }

		private void ReleaseDesignerOutlets()
		{
		}
	}
}
