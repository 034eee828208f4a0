using System;
using Foundation;
using UIKit;
using CoreGraphics;

namespace Ralmevik.iOS.CustomControls
{
    /// <summary>
    /// Registered so storyboards and XIBs can create it; ReloadData and AwakeFromNib only defer to
    /// the base.
    /// </summary>
    [Register ("DynamicHeightTableView")]
	public  class DynamicHeightTableView : UITableView
    {
        public DynamicHeightTableView(NSCoder coder) : base(coder)
        {            
        }

        public DynamicHeightTableView(CGRect frame) : base(frame)
        {
        }

        protected DynamicHeightTableView(NSObjectFlag t) : base(t)
        {
        }

        protected internal DynamicHeightTableView(IntPtr handle) : base(handle)
        {
        }

        public override void AwakeFromNib()
        {
            
        }

        public override void ReloadData()
        {
            base.ReloadData();
        }
    }
}
