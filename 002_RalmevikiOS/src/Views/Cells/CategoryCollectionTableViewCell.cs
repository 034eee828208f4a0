/*
 * Hosts a nested collection of category tiles inside one table row. ApplyBindings builds a
 * PolymorphicCollectionViewSource for the DynamicHeightCategoriesCollectionView outlet and makes
 * it that view's source. It then binds the source's items and selection command to
 * CategoryCollectionCellViewModel. A write-only IsHorizontalScroll flag is passed straight through
 * to the collection view.
 */
using Ralmevik.Core;
using Ralmevik.DTO;
using Ralmevik.iOS.Extensions;
using CoreFoundation;
using CoreGraphics;
using Foundation;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;
using Ralmevik.iOS.CustomControls;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("CategoryCollectionTableViewCell")]
    public class CategoryCollectionTableViewCell : Ralmevik.iOS.View.Base.BaseTableViewCell

    {
        /// <summary>
        /// Setup is an intentionally empty override of the base hook.
        /// </summary>
        static CategoryCollectionTableViewCell() { }
        protected override void Setup()
        {

        }
        /// <summary>
        /// Each call creates and installs a new source, replacing whatever source the collection
        /// view had before.
        /// </summary>
        protected override void ApplyBindings()
        {
            var set = MvvmCross.Binding.BindingContext.MvxBindingContextOwnerExtensions.CreateBindingSet<CategoryCollectionTableViewCell, Ralmevik.Core.ViewModels.Cells.CategoryCollectionCellViewModel>(this);
            // Each subcategory is a CategoryCollectionViewCell; a tap opens its products.
            var source = new Ralmevik.iOS.DataSources.PolymorphicCollectionViewSource(CollectionView);
            // The source is attached to the collection view before the bindings are applied, so
            // items arriving through ItemsSource go to the source the view is already using.
            CollectionView.Source = source;
            set.Bind(source).For(s => s.ItemsSource).To(vm => vm.ListItems);
            set.Bind(source).For(s => s.SelectionChangedCommand).To(vm => vm.ItemSelectedCommand);
            set.Apply();
        }
        /// <summary>
        /// Write-only. It passes the value straight to the collection view, so the outlet must
        /// already be connected when this is set.
        /// </summary>
        public bool IsHorizontalScroll
        {
            set
            {
                this.CollectionView.IsHorizontalScroll = value;
            }
        }

        #region private properties


        [global::Foundation.Outlet]
        [global::Foundation.Connect("Brand_Label")]
        private global::UIKit.UILabel Brand_Label { get; set; }


        /// <summary>
        /// The custom collection view that shows the category tiles and receives the scroll
        /// direction flag.
        /// </summary>
        [global::Foundation.Outlet]
        [global::Foundation.Connect("CollectionView")]
        private Ralmevik.iOS.CustomControls.DynamicHeightCategoriesCollectionView CollectionView { get; set; }



        [global::Foundation.Outlet]
        [global::Foundation.Connect("VideoContainerView")]
        private global::UIKit.UIView VideoContainerView { get; set; }
        private void ReleaseDesignerOutlets()
        {
        }
        #endregion

    }
}
