/*
 * Adds no bindings of its own; ApplyBindings only runs the base cell's bindings.
 */
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells;

public partial class PageBannerTableViewCell : BaseTableViewCell
{
    protected override void ApplyBindings()
    {
        base.ApplyBindings();
    }
}
