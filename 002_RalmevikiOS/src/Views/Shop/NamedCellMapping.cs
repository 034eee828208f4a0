using System;
using System.Linq;
using Foundation;
using Ralmevik.Core.ViewModels.Cells;
using UIKit;

namespace Ralmevik.iOS.Tools.Helpers
{
    /// <summary>
    /// A cell mapping written by names: the view model member whose rows it draws (the key) and the
    /// cell class that draws them. The rows are picked by the cell view model that cell shows,
    /// named after it as the table source names cells (XTableViewCell shows XCellViewModel); a cell
    /// class the app does not hold picks no rows.
    /// </summary>
    public class CellMapping : ICellMapping
    {
        public CellMapping(string viewModelMember, string cellName)
        {
            Key = viewModelMember;
            Nib = UINib.FromName(cellName, NSBundle.MainBundle);
            var cellViewModelName = cellName.Replace("TableViewCell", "CellViewModel");
            CellViewModelType = NibLoader.FindClass(cellName) == null ? typeof(NoRows) : typeof(BaseCellViewModel).Assembly.GetTypes()
                .FirstOrDefault(t => typeof(BaseCellViewModel).IsAssignableFrom(t) && string.Equals(t.Name, cellViewModelName, StringComparison.OrdinalIgnoreCase))
                ?? typeof(NoRows);
        }

        public string Key { get; }

        public UINib Nib { get; }

        public Type CellViewModelType { get; }

        /// <summary>Stands as the row type of a mapping that picks no rows.</summary>
        private abstract class NoRows
        {
        }
    }
}
