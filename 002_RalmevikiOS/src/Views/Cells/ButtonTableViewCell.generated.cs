/*
 * Declares the native outlets of ButtonTableViewCell, which are the button and the four layout
 * constraints that its margin and width setters change, and disposes them on release. Register
 * exposes the class to the Objective-C runtime under that name so the interface file can create
 * it.
 */
#pragma warning disable 1591

namespace Ralmevik.iOS.Views.Cells
{
	[global::Foundation.Register ("ButtonTableViewCell")]
	public partial class ButtonTableViewCell
	{
		/// <summary>
		/// The null! initialisers only satisfy nullable analysis; the runtime assigns the real
		/// objects when it connects the outlets.
		/// </summary>
		[global::Foundation.Outlet]
		private Ralmevik.iOS.CustomControls.RoundedCornerButton Button { get; set; } = null!;

		[global::Foundation.Outlet]
		private global::UIKit.NSLayoutConstraint CenterHorizontalConstraint { get; set; } = null!;

		[global::Foundation.Outlet]
		private global::UIKit.NSLayoutConstraint LeadingConstraint { get; set; } = null!;

		[global::Foundation.Outlet]
		private global::UIKit.NSLayoutConstraint TrailingConstraint { get; set; } = null!;

		[global::Foundation.Outlet]
		private global::UIKit.NSLayoutConstraint WidthConstraint { get; set; } = null!;

		/// <summary>
		/// Each outlet is checked, disposed and then nulled, so calling this again skips anything
		/// already released.
		/// </summary>
		private void ReleaseDesignerOutlets ()
		{
			if (Button != null) {
				Button.Dispose ();
				Button = null!;
			}

			if (CenterHorizontalConstraint != null) {
				CenterHorizontalConstraint.Dispose ();
				CenterHorizontalConstraint = null!;
			}

			if (LeadingConstraint != null) {
				LeadingConstraint.Dispose ();
				LeadingConstraint = null!;
			}

			if (TrailingConstraint != null) {
				TrailingConstraint.Dispose ();
				TrailingConstraint = null!;
			}

			if (WidthConstraint != null) {
				WidthConstraint.Dispose ();
				WidthConstraint = null!;
			}
		}
	}
}
#pragma warning restore 1591
