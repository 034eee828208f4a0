using Foundation;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Cells
{
    /// <summary>
    /// Header row of the pool detail screen, bound to the PoolDetailViewModel itself.
    /// </summary>
    [Register(nameof(PoolDescriptionHeaderTableViewCell))]
    public class PoolDescriptionHeaderTableViewCell : BaseTableViewCell
    {
    }
}
