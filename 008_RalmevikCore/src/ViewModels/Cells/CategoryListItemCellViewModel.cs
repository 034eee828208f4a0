/*
 * A shop category row that drills down when tapped. Its command asks the parent
 * ShopByCategoryViewModel to search with this row's category as the parent category. Category and
 * Parent are write-only and must both be set before the row is tapped.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using System.Runtime.CompilerServices;


namespace Ralmevik.Core.ViewModels.Cells
{
    public class CategoryListItemCellViewModel : PlainTextWithThumbnailImageCellViewModel
    {
		#region Fields

		private Category _category;
        private ShopByCategoryViewModel _parent;
		
		#endregion

		#region Commands

		private IMvxAsyncCommand _cellSelectedCommand;
		public override IMvxAsyncCommand CellSelectedCommand 
		{ 
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// A new command is built on each read. It dereferences _parent, so a row with no
				// Parent assigned throws when tapped.
				return _cellSelectedCommand = new MvxAsyncCommand(async () => 
				{
                        await _parent.SearchCategories(new ShopCategorySearchOptions() { ParentCategory = _category });

					return;
				});
			}
		}

		#endregion

		#region Lifecycle

		#endregion

		#region Public methods

		#endregion

		#region Properties
		
		/// <summary>
		/// Write-only. The stored category is read only by the selection command.
		/// </summary>
		public Category Category { [MethodImpl(MethodImplOptions.NoInlining)] set { SetProperty(ref _category, value); } }
        public ShopByCategoryViewModel Parent { [MethodImpl(MethodImplOptions.NoInlining)] set { SetProperty(ref _parent, value); } }

		#endregion

		#region Methods

		#endregion
	}
}
