/*
 * Wraps a nib-loaded table view in a plain UIView and exposes it through the public UITableView
 * property, since the outlet itself is private. The constructors cover creation from code, native
 * handle, coder, object flag and frame.
 */
using Foundation;
using System;
using UIKit;

namespace Ralmevik.iOS
{
    [Register("PlainTableView")]
    public class PlainTableView : UIView
    {
        public UITableView UITableView
        {
            get { return TableView; }
        }

        [Outlet]
        UITableView TableView { get; set; }

        public PlainTableView()
        {
        }

        public PlainTableView(IntPtr handle) : base(handle)
        {
        }

        public PlainTableView(Foundation.NSCoder coder) : base(coder)
        {
        }

        protected PlainTableView(Foundation.NSObjectFlag t) : base(t)
        {
        }

        public PlainTableView(CoreGraphics.CGRect frame) : base(frame)
        {
        }

        void ReleaseDesignerOutlets()
        {
            if (TableView != null)
            {
                TableView.Dispose();
                TableView = null;
            }
        }
    }
}
