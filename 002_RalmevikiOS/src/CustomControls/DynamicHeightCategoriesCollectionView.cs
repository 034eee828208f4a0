/*
 * A collection view that storyboards and nibs can create under its registered name. ReloadData
 * follows the base reload with an immediate layout pass, so item sizes and the view's content
 * reflect the new data before the call returns. SetCollectionViewSourceHeights configures a flow
 * layout's spacing, insets and scroll direction for either a horizontal strip or a vertical grid.
 * ItemsSource is a plain property that nothing in this class reads.
 */
using Foundation;
using Ralmevik.Core.DTO;
using Ralmevik.iOS.Services;
using Ralmevik.iOS.Tools;
using Ralmevik.iOS.Tools.Enums;
using UIKit;
using System.Runtime.Versioning;

namespace Ralmevik.iOS.CustomControls
{
    using System.Runtime.CompilerServices;
    [Register("DynamicHeightCategoriesCollectionView")]
	public class DynamicHeightCategoriesCollectionView : UICollectionView
	{
        /// <summary>The items the collection shows (its source holds them too).</summary>
        public System.Collections.IEnumerable ItemsSource { get; set; }

        [MethodImpl (MethodImplOptions.NoInlining)]
        public override void AwakeFromNib()
		{
			base.AwakeFromNib();
		}
		
#region Collectionview
	   
		[MethodImpl (MethodImplOptions.NoInlining)]
public override void ReloadData()
		{
			
			base.ReloadData();
			// Invalidating after the reload makes the layout recompute item attributes for the new
			// data. SetNeedsLayout then LayoutIfNeeded runs that pass now rather than at the next
			// layout cycle.
			this.CollectionViewLayout.InvalidateLayout(); 
			this.SetNeedsLayout();
			this.LayoutIfNeeded();


        }
	#endregion

		[MethodImpl (MethodImplOptions.NoInlining)]
public void SetCollectionViewSourceHeights(float cell_spacing, float cell_height, bool isHorizontalScroll = false, bool calculateRowSpacing = true)
		{
			// This is an exact type match, so a subclass of UICollectionViewFlowLayout fails it
			// and the method changes nothing.
			if (CollectionViewLayout.GetType() == typeof(UICollectionViewFlowLayout))
			{
				var collectionViewFlowLayout = this.CollectionViewLayout;
				float leftMargin = 20.0f, rightMargin = 7.0f;
				float rowCellSpacing = 7;
				if(isHorizontalScroll){
					rowCellSpacing = 5;
				}
				if (isHorizontalScroll)
				{
					// UIEdgeInsets takes top, left, bottom, right. Here that gives top 20, left 7,
					// bottom 7 and right 5, with 5 between lines.
					UIEdgeInsets edgeInset = new UIEdgeInsets(leftMargin, rightMargin, rightMargin, rowCellSpacing);
					((UICollectionViewFlowLayout)collectionViewFlowLayout).MinimumLineSpacing = rowCellSpacing;
					((UICollectionViewFlowLayout)collectionViewFlowLayout).SectionInset = edgeInset;
					((UICollectionViewFlowLayout)collectionViewFlowLayout).ScrollDirection = UICollectionViewScrollDirection.Horizontal;

				
				}
				else {
					// Vertical layout uses the caller's cell_spacing between rows, with insets of
					// top 20, left 9, bottom 0 and right 7.
					UIEdgeInsets edgeInset = new UIEdgeInsets(leftMargin, rightMargin+2, 0, rowCellSpacing);
					((UICollectionViewFlowLayout)collectionViewFlowLayout).MinimumLineSpacing = cell_spacing;
					((UICollectionViewFlowLayout)collectionViewFlowLayout).SectionInset = edgeInset;
					((UICollectionViewFlowLayout)collectionViewFlowLayout).ScrollDirection = UICollectionViewScrollDirection.Vertical;
				}
			}
		}

	}
}
