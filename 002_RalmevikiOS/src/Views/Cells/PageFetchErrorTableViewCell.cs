/*
 * Binding is left entirely to the base cell; ErrorLabel and RetryButton are not bound here.
 */
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells;

public partial class PageFetchErrorTableViewCell : BaseTableViewCell
{
    protected override void ApplyBindings()
    {
        base.ApplyBindings();
    }
}
