/*
 * Pages through reward and deal barcode cards in a collection view owned by the swipe-list base
 * class. It binds the header icon, strip colour, page label and the previous and next buttons to
 * BarcodeDetailViewModel. The base class gets the nib's collection view and the cell mapping, and
 * this class adds its own bindings after the base's.
 */
using ValvoDor.iOS;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.Constants;
using Ralmevik.Core.ViewModels.Rewards;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using UIKit;
using ZXing.Common;
using ZXing.QrCode;
using Ralmevik.iOS.RewardAndDeal.CollectionView.CollectionViewSources;
using System.Collections.Generic;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Plugin.Color.Platforms.Ios;

namespace Ralmevik.iOS.RewardAndDeal
{
    [Register("BarcodeDetailViewController")]
    public class BarcodeDetailViewController : BaseSwipeListViewController<BarcodeDetailViewModel>
    {
        /// <summary>
        /// Exposes the nib's collection view through the base class's property.
        /// </summary>
        public override UICollectionView CollectionView => MyCollectionView;

        /// <summary>
        /// Each page is a reward's or deal's barcode card.
        /// </summary>
        public override IEnumerable<ICellMapping> ViewModelMappings => new List<ICellMapping>
        {
            new CollectionCellMapping<Views.Cells.RewardBarcodeDetailCollectionViewCell, Core.ViewModels.Cells.RewardBarcodeDetailCellViewModel>()
        };

        [Outlet]
        UIImageView IconImageView { get; set; }

        [Outlet]
        UICollectionView MyCollectionView { get; set; }

        [Outlet]
        UILabel PadingLabel { get; set; }

        [Outlet]
        UIButton SlideBackButton { get; set; }

        [Outlet]
        UIButton SlideForwardButton { get; set; }

        [Outlet]
        UIView StripImageView { get; set; }

        /// <summary>
        /// The mode's icon, strip colour and "n of m" label, and the two slide buttons.
        /// </summary>
        protected override void ApplyBindings()
        {
            // Calls the base first so the bindings it sets up stay in place alongside these.
            base.ApplyBindings();

            var set = this.CreateBindingSet<BarcodeDetailViewController, BarcodeDetailViewModel>();
            // ImagePath is a string, converted to a UIImage by the cells' converter.
            set.Bind(IconImageView).For(v => v.Image).To(vm => vm.ImagePath).WithConversion<Views.Cells.StringToImageConvertor>();
            // StripColor is converted to a native UIColor for the strip's background.
            set.Bind(StripImageView).For(v => v.BackgroundColor).To(vm => vm.StripColor).WithConversion<MvxNativeColorValueConverter>();
            set.Bind(PadingLabel).To(vm => vm.PagingLabel);
            // Button bindings run the command on tap; with MvvmCross the button's enabled state
            // also follows the command's CanExecute.
            set.Bind(SlideBackButton).To(vm => vm.PrevCommand);
            set.Bind(SlideForwardButton).To(vm => vm.NextCommand);
            // Nothing in the set takes effect until Apply is called.
            set.Apply();
        }

        /// <summary>
        /// Disposes each connected outlet and clears it, so later null checks see it as gone.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (IconImageView != null)
            {
                IconImageView.Dispose();
                IconImageView = null;
            }

            if (MyCollectionView != null)
            {
                MyCollectionView.Dispose();
                MyCollectionView = null;
            }

            if (PadingLabel != null)
            {
                PadingLabel.Dispose();
                PadingLabel = null;
            }

            if (SlideBackButton != null)
            {
                SlideBackButton.Dispose();
                SlideBackButton = null;
            }

            if (SlideForwardButton != null)
            {
                SlideForwardButton.Dispose();
                SlideForwardButton = null;
            }

            if (StripImageView != null)
            {
                StripImageView.Dispose();
                StripImageView = null;
            }
        }
    }
}
