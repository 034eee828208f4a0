/*
 * Table cell around a collection view. Setup clears the collection view's background, turns on
 * directional lock through IsHorizontalScroll, reloads the collection source and sets the
 * background image. ApplyBindings then keeps that lock in step with IsHorizontalScroll on
 * HomeViewModel, one way.
 */
using System.CodeDom.Compiler;

using Acr.UserDialogs;
using CoreGraphics;
using Foundation;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using Newtonsoft.Json;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	[Register("MyCartEmptyTableViewCell")]
	public class MyCartEmptyTableViewCell : BaseTableViewCell
	{
		static MyCartEmptyTableViewCell()
		{
		}

		protected override void Setup()
		{
			base.Setup();

			CollectionView.BackgroundColor = UIColor.Clear;
            // This sets a default before any binding runs; the one-way binding overwrites it with
            // the view model value.
            IsHorizontalScroll = true;
			UpdateConstraints();
			LayoutIfNeeded();
			ReloadCollectionViewSource();

			SetBackgroundImage();
		}

		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<MyCartEmptyTableViewCell, HomeViewModel>();
			set.Bind(this).For(nameof(IsHorizontalScroll)).To(vm => vm.IsHorizontalScroll).OneWay();

			set.Apply();
		}

		/// <summary>
		/// Write-only binding target: true or false goes straight onto the collection view's
		/// DirectionalLockEnabled.
		/// </summary>
		public bool IsHorizontalScroll{ set => CollectionView.DirectionalLockEnabled = value; }

		[Outlet]
		private DynamicHeightCategoriesCollectionView CollectionView { get; set; }

		[Outlet]
		private UIView EmptyCartView { get; set; }

		private void ReleaseDesignerOutlets()
		{
		}
	}
}
