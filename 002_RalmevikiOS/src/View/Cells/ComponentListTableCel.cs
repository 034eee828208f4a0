using System;
using UIKit;

namespace Ralmevik.iOS.View.Cells
{
    /// <summary>
    /// A table cell holding one expandable component: where it stands (Section, Row) and whether
    /// it is open. Its row height follows IsExpanded on the table's next update pass.
    /// </summary>
    public class ComponentListTableCel : UITableViewCell
    {
        public ComponentListTableCel() { }
        public ComponentListTableCel(IntPtr handle) : base(handle) { }

        public int Section { get; set; }
        public int Row { get; set; }
        public bool IsExpanded { get; set; }
        public bool Collapse { get; set; }
    }
}
