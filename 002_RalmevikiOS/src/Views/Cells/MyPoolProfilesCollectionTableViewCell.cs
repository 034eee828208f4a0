/*
 * Table cell that lists pool profiles in a collection view and offers an add-pool button. Setup
 * styles the button, turns on directional lock and reloads the collection. ApplyBindings creates
 * an MvxCollectionViewSource, attaches it and binds it to ListItems. It hides the collection when
 * HasPools is false and the video container when Videos is empty.
 */
using System;
using CoreFoundation;
using Foundation;
using Ralmevik.Core.Messenger;
using Ralmevik.Core.ViewModels.Messages;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Plugin.Messenger;
using UIKit;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells
{
	[Register("MyPoolProfilesCollectionTableViewCell")]
	public class MyPoolProfilesCollectionTableViewCell : BaseTableViewCell
	{
		static MyPoolProfilesCollectionTableViewCell()
		{
		}

		protected override void Setup()
		{
			base.Setup();

			CollectionView.BackgroundColor = UIColor.Clear;
			AddPoolButton.ApplyAppThemeTranslucentButtonStyle();
			IsHorizontalScroll = true;
			AddPoolButton.Layer.CornerRadius = 16;
			AddPoolButton.Layer.MasksToBounds = true;

			UpdateConstraints();
			LayoutIfNeeded();
			ReloadCollectionViewSource();

			SetBackgroundImage();
		}

		/// <summary>
		/// Defers straight to the base layout.
		/// </summary>
		public override void LayoutSubviews() => base.LayoutSubviews();

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<MyPoolProfilesCollectionTableViewCell, Ralmevik.Core.ViewModels.Cells.MyPoolProfilesTableCellViewModel>();
			set.Bind(AddPoolButton).To(vm => vm.AddNewPoolCommand);
			set.Bind(CollectionView).For("Visibility").To(vm => vm.HasPools).WithConversion("Visibility");
			// A new source is made on each ApplyBindings call, assigned to CollectionView.Source,
			// and only then bound to ListItems, so list changes reach the collection view.
			var source = new MvvmCross.Platforms.Ios.Binding.Views.MvxCollectionViewSource(CollectionView);
			CollectionView.Source = source;
			set.Bind(source).To(vm => vm.ListItems);
			// The Visibility converter treats the count as a flag: 0 hides the video container,
			// while any positive count such as 3 shows it.
			set.Bind(VideoContainerView).For("Visibility").To(vm => vm.Videos.Count).WithConversion("Visibility");

			set.Apply();
		}

		/// <summary>
		/// Write-only binding target mapped onto the collection view's DirectionalLockEnabled.
		/// </summary>
		public bool IsHorizontalScroll { set => CollectionView.DirectionalLockEnabled = value; }

		[Outlet]
		private UIButton AddPoolButton { get; set; }

		[Outlet]
		private DynamicHeightCategoriesCollectionView CollectionView { get; set; }

		[Outlet]
		private UIView VideoContainerView { get; set; }

		private void ReleaseDesignerOutlets()
		{
		}
	}
}
