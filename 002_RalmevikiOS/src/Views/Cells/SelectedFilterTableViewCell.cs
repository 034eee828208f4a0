/*
 * A table cell that hosts a collection view of selected-filter chips. Setup sets up a vertical
 * flow layout with self-sizing items and fixes the collection's height to one row. ApplyBindings
 * binds FilterItems from SelectCategoryViewModel as the cell's items and subscribes to the
 * UpdateView interaction. It then sets the chip template, delegate and reload.
 */
using Foundation;
using Ralmevik.iOS.Common.Extensions;
using Ralmevik.iOS.Common.Utilities;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Cells;
using Ralmevik.iOS.Views.Layouts;
using Ralmevik.iOS.Views.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using System;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("SelectedFilterTableViewCell")]
    public partial class SelectedFilterTableViewCell : BaseTableViewCell
    {
        static SelectedFilterTableViewCell()
        {
        }

        protected override void Setup()
        {      
            this.CollectionFlowLayout.ScrollDirection = UICollectionViewScrollDirection.Vertical;
            // A non-zero estimated size turns on self-sizing in UICollectionViewFlowLayout, so
            // each chip takes its width from its content.
            this.CollectionFlowLayout.EstimatedItemSize = new CoreGraphics.CGSize(1, 1);
            // The height is one row: item height plus item spacing plus top and bottom section
            // insets. With, say, 30, 10, 8 and 8, the height would be 56 points.
            this.CollectionHeightConstraint.Constant = VellatraFlowLayout.ITEM_HEIGHT + VellatraFlowLayout.ITEM_SPACE + VellatraFlowLayout.SECTION_INSET_TOP + VellatraFlowLayout.SECTION_INSET_BOTTOM;
            this.FilterCollectionView.ShowsHorizontalScrollIndicator = false;
            this.FilterCollectionView.ShowsVerticalScrollIndicator = false;
            // The chip nib is registered under its key here so the collection can dequeue
            // SelectedFilterCollectionViewCell once data arrives.
            this.FilterCollectionView.RegisterNibForCell(SelectedFilterCollectionViewCell.Nib, SelectedFilterCollectionViewCell.Key);
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<SelectedFilterTableViewCell, SelectCategoryViewModel>();
            set.Bind(this).For(v => v.ItemsSource).To(vm => vm.FilterItems);
            // This binds by a string name, so the target must stay named UpdateView, the property
            // below.
            set.Bind(this).For(nameof(this.UpdateView)).To(vm => vm.UpdateView);
            set.Apply();

            this.FilterCollectionView.SetTemplate<SelectedFilterCollectionViewCell>();
            // A new delegate instance is created and assigned each time ApplyBindings runs.
            this.FilterCollectionView.Delegate = new VellatraModelCollectionViewDelegate();
            this.FilterCollectionView.ReloadData();
        }

        public override void LayoutSubviews()
        {
            base.LayoutSubviews();
        }

        public IMvxInteraction UpdateView
        {
            set
            {
                // Only an MvxInteraction<UpdateBoxEventArgs> is subscribed, and any other
                // interaction is ignored. The handler ignores the event arguments and resets the
                // height to the same one-row value that Setup uses.
                if (value is MvxInteraction<UpdateBoxEventArgs> interaction)
                    interaction.Requested += (sender, e) =>
                        this.CollectionHeightConstraint.Constant = VellatraFlowLayout.ITEM_HEIGHT + VellatraFlowLayout.ITEM_SPACE + VellatraFlowLayout.SECTION_INSET_TOP + VellatraFlowLayout.SECTION_INSET_BOTTOM;
            }
        }

        [Outlet]
        private UICollectionViewFlowLayout CollectionFlowLayout { get; set; }

        [Outlet]
        private NSLayoutConstraint CollectionHeightConstraint { get; set; }

        [Outlet]
        private UICollectionView FilterCollectionView { get; set; }

        #region Dispose
		private void ReleaseDesignerOutlets()
		{
        }
		#endregion
	}
}
