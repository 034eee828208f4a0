/*
 * Wraps a nib-defined view with a table and an anchor container that holds a primary and a
 * secondary button, handing each outlet out through a read-only property.
 */
using Foundation;
using Ralmevik.iOS.CustomControls;
using System;
using UIKit;

namespace Ralmevik.iOS
{
	[Register("AnchorButtonWithResetTableView")]
	public class AnchorButtonWithResetTableView : UIView
	{
		[Outlet]
		private RoundedCornerButton AnchorButton {get; set; }

		[Outlet]
		private UIView AnchorButtonContainer {get; set; }

		[Outlet]
		private RoundedCornerButton AnchorSecondaryButton {get; set; }

		[Outlet]
		private UITableView TableView {get; set; }
		// Properties
		public UITableView UITableView => TableView;

        public RoundedCornerButton Button => AnchorButton;

        /// <summary>
        /// The secondary button outlet is exposed separately from the primary Button, so callers
        /// can wire the two buttons independently.
        /// </summary>
        public RoundedCornerButton SecondaryButton => AnchorSecondaryButton;

        public UIView AnchorView => AnchorButtonContainer;

        // Constructors
        public AnchorButtonWithResetTableView() : base()
		{
		}
		/// <summary>
		/// Used by the runtime when it creates a managed wrapper for an existing native instance,
		/// such as one made while the nib loads.
		/// </summary>
		public AnchorButtonWithResetTableView(IntPtr handle) : base(handle)
		{
		}
		public AnchorButtonWithResetTableView(NSCoder coder) : base(coder)
		{
		}
		protected AnchorButtonWithResetTableView(NSObjectFlag t) : base(t)
		{
		}
		public AnchorButtonWithResetTableView(CoreGraphics.CGRect frame) : base(frame)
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
			if (AnchorSecondaryButton != null)
			{
				AnchorSecondaryButton = null;
			}
			if (TableView != null)
			{
				TableView = null;
			}
		}
	}
}
