using System.Collections.Generic;
using Ralmevik.iOS.Tools.Helpers;

namespace Ralmevik.iOS.Views.Checkout
{
    /// <summary>
    /// The part of CartViewController the first commit lacks: its cell mappings (none of its own:
    /// each cart row is shown by the table cell named after its cell view model) and the reload
    /// it runs when it appears.
    /// </summary>
    public partial class CartViewController
    {
        public override IEnumerable<ICellMapping> ViewModelMappings => new ICellMapping[0];

        private void ReloadData() => TableView?.ReloadData();
    }
}
