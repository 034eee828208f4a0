/*
 * Both overrides just defer to the base cell, adding no setup or bindings for the product outlets.
 */
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells;

public partial class PartsProductTableViewCell : BaseTableViewCell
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
