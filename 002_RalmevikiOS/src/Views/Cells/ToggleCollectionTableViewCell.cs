/*
 * Hosts a collection view of chips inside a table row: Setup builds a
 * PolymorphicCollectionViewSource over the outlet collection view and styles the title and the
 * rounded outer card, then ApplyBindings feeds the source the ToggleCollectionCellViewModel's
 * ListItems and routes selection to ItemSelectedCommand.
 */
using Foundation;
using Ralmevik.iOS.DataSources;
using Ralmevik.iOS.View.Base;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	[Register ("ToggleCollectionTableViewCell")]
	public class ToggleCollectionTableViewCell : BaseTableViewCell
	{
		/// <summary>
		/// Created in Setup and bound in ApplyBindings, so Setup must run first or the item and
		/// selection bindings have no target.
		/// </summary>
		private PolymorphicCollectionViewSource _source;

		protected override void Setup()
		{
			// The chips, each shown by the collection cell named after its view model.
			_source = new PolymorphicCollectionViewSource(CollectionView) { TableView = CollectionView };
			CollectionView.Source = _source;
			Title.Font = Fonts.AppFont(FontType.SemiBold, 14);
			OuterView.Layer.CornerRadius = 12;
		}

		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<ToggleCollectionTableViewCell, ToggleCollectionCellViewModel>();
			set.Bind(Title).To(vm => vm.Title);
			// The outer card's accessibility identifier follows Title, so it changes whenever the
			// title does.
			set.Bind(OuterView).For(v => v.BindAccessibilityId()).To(vm => vm.Title);
			set.Bind(_source).For(v => v.ItemsSource).To(vm => vm.ListItems);
			set.Bind(_source).For(v => v.SelectionChangedCommand).To(vm => vm.ItemSelectedCommand);
			set.Apply();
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
