/*
 * Shows a water-test chemical's history in a collection view taken from the designer outlets.
 * ViewDidLoad registers the value cell's nib and turns on estimated sizing. ApplyBindings gives
 * the collection view a polymorphic source bound to the view model's ListItems and
 * ItemSelectedCommand. It also recolours the background whenever a TestTypeBackgroundMessage
 * arrives.
 */
using System;

using UIKit;

using Foundation;

using MvvmCross.Platforms.Ios.Views;

using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Cells.WaterChemical;
using Ralmevik.Events.Messages;
using Ralmevik.iOS.Tools.Helpers.Extensions;
using Ralmevik.Events.Messages.Misc;
using MvvmCross.Binding.BindingContext;
using Ralmevik.iOS.DataSources;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("WaterTestChemicalHistoryViewController")]
    public partial class WaterTestChemicalHistoryViewController : BaseViewController<WaterTestChemicalHistoryViewModel>
    {
        private MvxUIRefreshControl _refreshControl;

        [Outlet]
        UICollectionView CollectionView { get; set; }

        [Outlet]
        UICollectionViewFlowLayout FlowLayout { get; set; }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // The nib and its reuse identifier both use the cell class name, so a dequeue by that
            // name finds this nib.
            CollectionView.RegisterNibForCell(UINib.FromName(nameof(WaterTestChemicalValueCollectionViewCell), NSBundle.MainBundle), nameof(WaterTestChemicalValueCollectionViewCell));

            // A non-zero estimated size makes the flow layout size each cell from its own content,
            // starting from 200 by 100 points.
            FlowLayout.EstimatedItemSize = new CoreGraphics.CGSize((nfloat)200f, (nfloat)100f);
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            Subscriber.Subscribe<TestTypeBackgroundMessage>(message =>
            {
                var color = message.Color;

                View.BackgroundColor = color;
            });

            // The rows (month picker, the chemical's card, one cell per reading) find their cells
            // by name.
            var source = new PolymorphicCollectionViewSource(CollectionView);
            CollectionView.Source = source;
            var set = this.CreateBindingSet<WaterTestChemicalHistoryViewController, WaterTestChemicalHistoryViewModel>();
            set.Bind(source).For(v => v.ItemsSource).To(vm => vm.ListItems);
            set.Bind(source).For(v => v.SelectionChangedCommand).To(vm => vm.ItemSelectedCommand);
            set.Apply();
        }

        /// <summary>
        /// Each outlet is disposed and nulled only if it is still set, so calling this twice does
        /// no harm.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (CollectionView != null)
            {
                CollectionView.Dispose();
                CollectionView = null;
            }

            if (FlowLayout != null)
            {
                FlowLayout.Dispose();
                FlowLayout = null;
            }
        }
    }
}
