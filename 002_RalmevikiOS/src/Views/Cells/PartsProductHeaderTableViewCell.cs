/*
 * Setup and ApplyBindings only call the base versions, so this header cell's outlets receive no
 * bindings here.
 */
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells;

public partial class PartsProductHeaderTableViewCell : BaseTableViewCell
{
    protected override void Setup()
    {
        base.Setup();
    }

    protected override void ApplyBindings()
    {
        base.ApplyBindings();
    }
}
