/*
 * Registered BaseTableViewCell subclass with no outlets, bindings or setup of its own.
 */
using Ralmevik.iOS.View.Base;
using ObjCRuntime;
using Foundation;

namespace Ralmevik.iOS.Views.Cells;

[Register(nameof(CreateAccountHeaderTableViewCell))]
public class CreateAccountHeaderTableViewCell : BaseTableViewCell
{
    void ReleaseDesignerOutlets()
    {
    }
}
