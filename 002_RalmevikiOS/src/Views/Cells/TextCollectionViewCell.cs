/*
 * A registered collection view cell built on BaseCollectionViewCell, exposing a label and a
 * containing view as outlets connected from its layout.
 */
using Foundation;
using UIKit;
using MvvmCross.Platforms.Ios.Binding.Views;
using Ralmevik.iOS.Views.Base;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("TextCollectionViewCell")]
	public class TextCollectionViewCell : BaseCollectionViewCell
	{
		#region ViewLifecycle

		protected override void Setup ()
		{
		}

		protected override void ApplyBindings ()
		{
                                   }

		#endregion

		[Outlet]
		UIKit.UILabel Label { get; set; }

		[Outlet]
		UIKit.UIView View { get; set; }

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
