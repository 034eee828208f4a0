/*
 * Wraps a nib-defined view that holds a table, an anchor button inside a container view, and a
 * message label. Each outlet is handed out through a read-only property, so callers can configure
 * the controls but cannot reassign them. The runtime fills the outlets when the nib loads, and
 * code that reads the properties before then gets null.
 */
using Foundation;
using Ralmevik.iOS.CustomControls;
using System;
using UIKit;

namespace Ralmevik.iOS
{
	/// <summary>
	/// Registered under this name so that a nib or storyboard can create the class through the
	/// Objective-C runtime.
	/// </summary>
	[Register("AnchorButtonMessageTableView")]
	public class AnchorButtonMessageTableView : UIView
	{
		[Outlet]
		private RoundedCornerButton AnchorButton {get; set; }

		[Outlet]
		private UIView AnchorButtonContainer {get; set; }

		[Outlet]
		private UILabel AnchorMessageLabel {get; set; }

		[Outlet]
		private UITableView TableView {get; set; }
		// Properties
		public UITableView UITableView => TableView;

        public RoundedCornerButton Button => AnchorButton;

        public UIView AnchorView => AnchorButtonContainer;

        public UILabel Label => AnchorMessageLabel;

        // Constructors
        public AnchorButtonMessageTableView() : base()
		{
		}
		public AnchorButtonMessageTableView(IntPtr handle) : base(handle)
		{
		}
		public AnchorButtonMessageTableView(NSCoder coder) : base(coder)
		{
		}
		protected AnchorButtonMessageTableView(NSObjectFlag t) : base(t)
		{
		}
		public AnchorButtonMessageTableView(CoreGraphics.CGRect frame) : base(frame)
		{
		}
		// Methods
		public override void AwakeFromNib()
		{
			base.AwakeFromNib();
		}
		private void ReleaseDesignerOutlets()
		{
			if (AnchorButton != null)
			{
				AnchorButton = null;
			}
			if (AnchorButtonContainer != null)
			{
				AnchorButtonContainer = null;
			}
			if (AnchorMessageLabel != null)
			{
				AnchorMessageLabel = null;
			}
			if (TableView != null)
			{
				TableView = null;
			}
		}
	}

}
