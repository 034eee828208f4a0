/*
 * When a store cell is about to show, the table source works out which page its section belongs
 * to. If the pagination model allows lazy loading, it runs the store-list lazy-load command with
 * that model.
 */
using Ralmevik.iOS.UITableViewCells;
using MvvmCross.Base;
using UIKit;

namespace Ralmevik.iOS.DataSources
{
    using System.Runtime.CompilerServices;
    public class PagedTableViewSource : PolymorphicTableViewSource
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WillDisplay (UITableView tableView, UITableViewCell cell, Foundation.NSIndexPath indexPath)
		{
            if (DataContext == null) return;
            if (typeof(CannabisStoreCell).IsAssignableFrom(cell.GetType()))
            {
                if (indexPath.Section == (this.DataContext.PaginationModel.PagedOffSet - 1) * this.DataContext.PaginationModel.PageSize) return;
                // Integer division maps a section to its page. For example, section 25 with
                // PageSize 10 gives offset 2.
                this.DataContext.PaginationModel.PagedOffSet = (indexPath.Section / this.DataContext.PaginationModel.PageSize);
                this.PaginationModel.CalculatePagination();

                if (this.PaginationModel.CanLazyLoad)
                {
                        this.DataContext.LazyLoadStoreListCommand.Execute(this.PaginationModel);
                }
            }
        }
    }
	
}
