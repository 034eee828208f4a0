/*
 * Shows a titled section in a table view cell with a collection view inside it. ApplyBindings
 * first runs InitializeCollectionViewSetup, then binds the header label to Title and the
 * ItemsSource of _source to ListItems, and applies both together.
 */
using Foundation;
using UIKit;
using Ralmevik.Core.ViewModels.Shop;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Binding.BindingContext;
using Ralmevik.iOS.Util;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(FromRalmevikSectionTableViewCell))]
    public partial class FromRalmevikSectionTableViewCell : BaseTableViewCell
    {
        static FromRalmevikSectionTableViewCell()
        { 
        }

        protected override void Setup()
        {

		}

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<FromRalmevikSectionTableViewCell, FromRalmevikSectionViewModel>();

            // Placed before set.Bind(_source) because Bind takes the _source reference held at
            // that moment, so anything this call sets up for _source must already be done.
            InitializeCollectionViewSetup();

            set.Bind(HeaderTextLabel)
                .For(v => v.Text)
                .To(vm => vm.Title);
            set.Bind(_source).For(v => v.ItemsSource).To(vm => vm.ListItems);

            set.Apply();
        }

        [Outlet]
        UICollectionView CollectionView { get; set; }

        [Outlet]
        NSLayoutConstraint CollectionViewHeightConstraint { get; set; }

        [Outlet]
        UICollectionViewFlowLayout FlowLayout { get; set; }

        [Outlet]
        UILabel HeaderTextLabel { get; set; }

        /// <summary>
        /// Disposes and nulls each of the four outlets, including the flow layout and the height
        /// constraint. The null checks make repeat calls do nothing.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (CollectionView != null)
            {
                CollectionView.Dispose();
                CollectionView = null;
            }

            if (CollectionViewHeightConstraint != null)
            {
                CollectionViewHeightConstraint.Dispose();
                CollectionViewHeightConstraint = null;
            }

            if (FlowLayout != null)
            {
                FlowLayout.Dispose();
                FlowLayout = null;
            }

            if (HeaderTextLabel != null)
            {
                HeaderTextLabel.Dispose();
                HeaderTextLabel = null;
            }
        }
    }
}
