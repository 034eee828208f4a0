using Foundation;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.Sources;
using Ralmevik.iOS.Utilities;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.ViewModels;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("ToggleCollectionTableViewCell")]
	public class ToggleCollectionTableViewCell : BaseTableViewCell
	{
		protected override void Setup()
		{
			Title.Font = Fonts.AppFont(FontType.SemiBold, 14);
			// Rounds the card corners to 12 points; the title uses a semibold 14-point font.
			OuterView.Layer.CornerRadius = 12;
		}

		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<ToggleCollectionTableViewCell, ViewModels.Modals.Templates.ToggleCollectionTemplateData>();
			set.Bind(Title).To(vm => vm.TitleText);
			// Uses the title text as the accessibility identifier, so two cells with the same
			// title share an identifier.
			set.Bind(OuterView).For(v => v.BindAccessibilityId()).To(vm => vm.TitleText);
			set.Bind(CollectionView).To(vm => vm.ToggleOptionsCollection);
			set.Apply();
			
			// This runs on every binding pass, after Apply, so the source is set up after the
			// items are bound; the meaning of the numeric layout arguments is decided by
			// AssignCollectionViewSource.
			Mvx.IoCProvider.Resolve<IUserSessionUtility>().AssignCollectionViewSource(this.CollectionView, 3, 8, 8, 8, 0, 1, 0);			
		}

		[Outlet]
		UIKit.UICollectionView CollectionView { get; set; }

		[Outlet]
		UIKit.UIView OptionView { get; set; }

		[Outlet]
		UIKit.UIView OuterView { get; set; }

		[Outlet]
		UIKit.UILabel Title { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (CollectionView != null) {
				CollectionView.Dispose ();
				CollectionView = null;
			}

			if (OptionView != null) {
				OptionView.Dispose ();
				OptionView = null;
			}

			if (OuterView != null) {
				OuterView.Dispose ();
				OuterView = null;
			}

			if (Title != null) {
				Title.Dispose ();
				Title = null;
			}
		}
	}
}
