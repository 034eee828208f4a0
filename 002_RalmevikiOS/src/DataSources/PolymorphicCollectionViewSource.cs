/*
 * A collection view source that registers cell nibs by cell type and applies optional flow-layout
 * overrides after each reload. CreateMappingDictionary fills ReusableCellDictionary from the cell
 * mappings. RegisterCells then walks every CellType name and registers each nib it finds under
 * that name as the reuse identifier. It finds nothing unless the dictionary was filled first. The
 * nullable layout properties stay null unless set.
 */
using Foundation;
using Ralmevik.Core.DTO;
using Ralmevik.iOS.Tools;
using Ralmevik.iOS.Tools.Enums;
using Ralmevik.iOS.Tools.Helpers;
using MvvmCross.Platforms.Ios.Binding.Views;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using UIKit;

namespace Ralmevik.iOS.DataSources
{
    using System.Runtime.CompilerServices;
    public partial class PolymorphicCollectionViewSource : MvxCollectionViewSource, IUICollectionViewDelegateFlowLayout
    {
        /// <summary>
        /// Gets or sets the size of the cell.
        /// </summary>
        /// <value>The size of the cell.</value>
        protected virtual CoreGraphics.CGSize? CellSize {
            [MethodImpl (MethodImplOptions.NoInlining)]
            private set;
            [MethodImpl (MethodImplOptions.NoInlining)]
            get;
		}
        /// <summary>
        /// Gets or sets the line spacing.
        /// </summary>
        /// <value>The line spacing.</value>
        protected virtual nfloat? LineSpacing { get; private set; }

        /// <summary>
        /// Gets or sets the interitem spacing.
        /// </summary>
        /// <value>The interitem spacing.</value>
        protected virtual nfloat? InteritemSpacing { get; private set; }

        /// <summary>
        /// Gets or sets the section inset.
        /// </summary>
        /// <value>The section inset.</value>
        protected virtual UIEdgeInsets? SectionInset { get; private set; }

        [MethodImpl (MethodImplOptions.NoInlining)]
        private void CreateMappingDictionary(IEnumerable<ICellMapping> mappings)
		{
            foreach (var map in mappings)
			{
                var nibNotifPlayerName = map.IBNibName;
                // TryAdd keeps the first nib name stored for a cell type, so a later mapping for
                // the same type is ignored.
                ReusableCellDictionary.TryAdd(map.CellType, nibNotifPlayerName);
			}
		}
        [MethodImpl (MethodImplOptions.NoInlining)]
private void RegisterCells()
		{
			// The enum's names serve both as dictionary keys and as reuse identifiers. Cells must
			// be dequeued with the same name string.
			var Types = typeof(CellType).GetEnumNames();

			foreach(var cellType in Types)
			{
                DictionaryTools.TryGetValue(ReusableCellDictionary, cellType, out string nibname);

                // Cell types without a nib name, or whose nib is not in the main bundle, are
                // skipped instead of failing registration.
                if (string.IsNullOrEmpty(nibname))
                    continue;

				var nib = UINib.FromName(nibname, NSBundle.MainBundle);

				if (nib is null)
					continue;

				CollectionView.RegisterNibForCell(nib, cellType);
			}
		}
		[MethodImpl (MethodImplOptions.NoInlining)]
public override void ReloadData()
		{
			base.ReloadData();
			// The cast throws InvalidCastException if the collection view uses a layout that is
			// not a flow layout.
			var flowLayout = (UICollectionViewFlowLayout)CollectionView.CollectionViewLayout;
			// Each null override leaves the layout's existing value, such as one set in a
			// storyboard, as it is.
			if (CellSize != null)
			{
				flowLayout.ItemSize = CellSize.Value;
			}
			if (LineSpacing != null)
			{
				flowLayout.MinimumLineSpacing = LineSpacing.Value;
			}
			if (InteritemSpacing != null)
			{
				flowLayout.MinimumInteritemSpacing = InteritemSpacing.Value;
			}
			if (SectionInset != null)
			{
				flowLayout.SectionInset = SectionInset.Value;
			}
		}
    }
}
