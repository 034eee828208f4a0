/*
 * Wraps a nib-defined view holding a table and a container with two anchor buttons. One is exposed
 * as Button and the optional one as CancelButton, so callers reach the outlets only through
 * read-only properties.
 */
using Foundation;
using Ralmevik.iOS.CustomControls;
using System;
using UIKit;

namespace Ralmevik.iOS
{
	[Register("AnchorButtonTableView")]
	public class AnchorButtonTableView : UIView
	{
		[Outlet]
		private RoundedCornerButton AnchorButton { get; set; }

		[Outlet]
		private UIView AnchorButtonContainer { get; set; }

		[Outlet]
		private RoundedCornerButton OptionalAnchorButton { get; set; }

		[Outlet]
		private UITableView TableView { get; set; }
		// Properties
		public UITableView UITableView => TableView;

        public RoundedCornerButton Button => AnchorButton;

        /// <summary>
        /// The outlet named OptionalAnchorButton is exposed as CancelButton, and it stays null if
        /// the nib leaves that outlet unconnected.
        /// </summary>
        public RoundedCornerButton CancelButton => OptionalAnchorButton;

        public UIView AnchorView => AnchorButtonContainer;

        // Constructors
        public AnchorButtonTableView() : base()
		{
		}
		public AnchorButtonTableView(IntPtr handle) : base(handle)
		{
		}
		public AnchorButtonTableView(NSCoder coder) : base(coder)
		{
		}
		protected AnchorButtonTableView(NSObjectFlag t) : base(t)
		{
		}
		public AnchorButtonTableView(CoreGraphics.CGRect frame) : base(frame)
		{
		}
		// Methods
		public override void AwakeFromNib()
		{
			base.AwakeFromNib();
		}

		/// <summary>
		/// Clears each outlet reference only; unlike ReleaseDesignerOutlets in the dialog views, it
		/// disposes nothing.
		/// </summary>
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
			if (OptionalAnchorButton != null)
			{
				OptionalAnchorButton = null;
			}
			if (TableView != null)
			{
				TableView = null;
			}
		}
	}
}
