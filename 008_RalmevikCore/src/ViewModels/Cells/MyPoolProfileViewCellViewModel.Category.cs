using Ralmevik.DTO.Constants;

namespace Ralmevik.Core.ViewModels.Cells;

// The spa badge and the trailing arrow the pool card (MyPoolProfileCollectionViewCell) binds.
public partial class MyPoolProfileViewCellViewModel
{
    /// <summary>The spa badge shows for pools that have a spa.</summary>
    public bool CategoryView => PoolProfile != null && PoolProfile.PoolType != PoolType.PoolOnly;

    public System.Drawing.Color CategoryColor => Ralmevik.Core.Tools.Constants.Colors.PeacockBlue;

    /// <summary>Image name of the arrow at the card's trailing edge.</summary>
    public string TrailingArrowIcon => "ic_chevronright";
}
