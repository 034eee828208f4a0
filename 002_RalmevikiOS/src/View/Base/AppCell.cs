using UIKit;

namespace Ralmevik.iOS.View.Base
{
    /// <summary>The plain cell a list's own table is registered with before its mappings add theirs.</summary>
    public class AppCell : UITableViewCell
    {
        public AppCell()
        {
        }

        public AppCell(System.IntPtr handle) : base(handle)
        {
        }
    }
}
