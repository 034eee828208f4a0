/*
 * Two table rows bound through CellBinder: a heading row whose label shows
 * TimelineTitleCellViewModel.Title, and an entry row whose labels show TimelineCellViewModel.Title
 * and Date.
 */
using Foundation;
using UIKit;
using Ralmevik.Core.ViewModels.Cells.Account;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Cells;

namespace Ralmevik.iOS.Views.UserControllers
{
    /// <summary>
    /// Heading row of a timeline list.
    /// </summary>
    [Register("TimelineTitleTableViewCell")]
    public class TimelineTitleTableViewCell : BaseTableViewCell
    {
        [Outlet]
        UILabel TitleLabel { get; set; }

        /// <summary>
        /// An expression-bodied property, so each use of world makes a new CellBinder for this
        /// cell.
        /// </summary>
        CellBinder world => new CellBinder(this);

        protected override void ApplyBindings()
        {
            // nameof ties the source to the view model property, so renaming it breaks the build
            // instead of the binding; the "Text" target gets no such check.
            world.Bind(TitleLabel, "Text", nameof(TimelineTitleCellViewModel.Title));
        }
    }

    /// <summary>
    /// One entry of a timeline list: its title and date.
    /// </summary>
    [Register("TimelineTableViewCell")]
    public class TimelineTableViewCell : BaseTableViewCell
    {
        [Outlet]
        UILabel TitleLabel { get; set; }

        [Outlet]
        UILabel DateLabel { get; set; }

        CellBinder world => new CellBinder(this);

        protected override void ApplyBindings()
        {
            world.Bind(TitleLabel, "Text", nameof(TimelineCellViewModel.Title));
            world.Bind(DateLabel, "Text", nameof(TimelineCellViewModel.Date));
        }
    }
}
