using System;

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
    }
}
