// The section header the store pickup list maps.
using System;
using System.Collections.Generic;
using UIKit;

namespace Ralmevik.iOS.Tools.Helpers
{
    /// <summary>A section's header view model shown by a header cell; input fills the cell from the view model.</summary>
    public class ViewModelToSectionHeaderMapping<TViewModel, TCell> : CellMapping<TViewModel, TCell>
    {
        public ViewModelToSectionHeaderMapping(Action<TViewModel, TCell> input)
        {
            Input = input;
        }

        public Action<TViewModel, TCell> Input { get; }
    }
}

namespace Ralmevik.iOS.Views.Cells.Checkout
{
    /// <summary>A section header: the texts of its items.</summary>
    public class SideMenuHeaderViewModel
    {
        public List<SideMenuHeaderItem> Items { get; } = new List<SideMenuHeaderItem>();
    }

    public class SideMenuHeaderItem
    {
        public string DisplayText { get; set; }
    }

    /// <summary>A section header cell showing one text.</summary>
    public class SideMenuSectionHeaderCell : UITableViewHeaderFooterView
    {
        public void UpdateDisplay(string text) => TextLabel.Text = text;

        /// <summary>The text, in bold for a header over address items.</summary>
        public void UpdateDisplay(string text, bool addressItems)
        {
            UpdateDisplay(text);
            TextLabel.Font = addressItems ? UIFont.BoldSystemFontOfSize(17) : UIFont.SystemFontOfSize(17);
        }
    }
}
