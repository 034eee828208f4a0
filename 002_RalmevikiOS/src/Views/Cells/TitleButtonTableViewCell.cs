using Foundation;
using UIKit;
using MvvmCross.Platforms.Ios.Binding.Views;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells
{
	/// <summary>
	/// The registered name links this class to its designer file, so changing it alone breaks
	/// loading.
	/// </summary>
	[Register ("TitleButtonTableViewCell")]
	public class TitleButtonTableViewCell : BaseTableViewCell
	{
		#region ViewLifecycle


		protected override void ApplyBindings ()
		{
                                   }


		#endregion

		[Outlet]
		UIKit.UIButton Button { get; set; }

		[Outlet]
		UIKit.UILabel Title { get; set; }

		void ReleaseDesignerOutlets ()
		{
		}
	}
}
