using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralmevik.Core.Tools.Helpers
{
    /// <summary>
    /// Class to contain required information to expand a cell in a TableViewSection
    /// </summary>
    public class ExpandCellArgs : ToggleAnimation
    {
        /// <summary>
        /// Position of the cell within its section.
        /// </summary>
        public int Index { get; private set; }

        public Action UpdateCell { get; set; }

        /// <summary>Section and row of the component cell to expand.</summary>
        public (int Section, int Row) ComponentIndex { get; set; }

        /// <summary>
        /// UpdateCell runs the cell change; the base class receives the animation-end callback and
        /// direction.
        /// </summary>
        public ExpandCellArgs(Action updateCell, Action onAnimationEnd, bool expand, int index)
            : base(onAnimationEnd, expand)
        {
            Index = index;
            UpdateCell = updateCell;
        }

        /// <summary>The list's cells and the child cells to show under them (none collapses).</summary>
        public IEnumerable<Ralmevik.Core.ViewModels.Cells.BaseCellViewModel> Items { get; private set; }

        public IEnumerable<Ralmevik.Core.ViewModels.Cells.BaseCellViewModel> Children { get; private set; }

        /// <summary>
        /// Shows the children under the list's cells, or takes them away when there are none.
        /// </summary>
        public ExpandCellArgs(IEnumerable<Ralmevik.Core.ViewModels.Cells.BaseCellViewModel> items, IEnumerable<Ralmevik.Core.ViewModels.Cells.BaseCellViewModel> children)
            : base(null, children != null && children.Any())
        {
            Items = items;
            Children = children;
        }
    }
}
