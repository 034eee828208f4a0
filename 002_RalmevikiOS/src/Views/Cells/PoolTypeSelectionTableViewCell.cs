/*
 * Presents a choice among three pool and spa options under a header. Each option is a label, a
 * radio image and a button, backed by a PoolTypeSelectionCellViewModel. ApplyBindings pushes the
 * option texts and radio image names one-way into the views and gives each button its own
 * selection command. Choosing an option is handled in the view model, and the cell shows whatever
 * radio image sources the view model then exposes. The ImageView outlets are created from the nib
 * but take no bindings.
 */
using Foundation;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;


namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Register gives the Objective-C runtime this name, which the nib uses to instantiate the
    /// class.
    /// </summary>
    [Register("PoolTypeSelectionTableViewCell")]
    public class PoolTypeSelectionTableViewCell : BaseTableViewCell
    {
        /// <summary>
        /// Reuse key, paired with Nib for registering and dequeuing the cell.
        /// </summary>
        public static readonly NSString Key = new NSString("PoolTypeSelectionTableViewCell");
        public static readonly UINib Nib;

        /// <summary>
        /// Loads the nib once for all instances.
        /// </summary>
        static PoolTypeSelectionTableViewCell()
        {
            Nib = UINib.FromName("PoolTypeSelectionTableViewCell", NSBundle.MainBundle);
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            
            var set = this.CreateBindingSet<PoolTypeSelectionTableViewCell, PoolTypeSelectionCellViewModel>();

            // The numbered view-model members do not follow the order of the outlets: the
            // pool-only label uses One, spa-only uses Two, and pool-and-spa uses Three.
            set.Bind(PoolOnlyLabel).To(vm => vm.SubTextOne).OneWay();
            set.Bind(PoolAndSpaLabel).To(vm => vm.SubTextThree).OneWay();
            set.Bind(SpaOnlyLabel).To(vm => vm.SubTextTwo).OneWay();
            set.Bind(HeaderLabel).To(vm => vm.HeaderText).OneWay();
            // ImageNameValueConverter turns each bound image name into the UIImage shown.
            // RadioImageViewTwo shows source Three and RadioImageViewThree shows source Two, so a
            // view's number need not match its source's number.
            set.Bind(RadioImageViewOne).For(v => v.Image).To(vm => vm.RadioImageSourceOne).WithConversion(ImageNameValueConverter.Instance).OneWay();
            set.Bind(RadioImageViewTwo).For(v => v.Image).To(vm => vm.RadioImageSourceThree).WithConversion(ImageNameValueConverter.Instance).OneWay();
            set.Bind(RadioImageViewThree).For(v => v.Image).To(vm => vm.RadioImageSourceTwo).WithConversion(ImageNameValueConverter.Instance).OneWay();
            // Each button picks the option its label names.
            set.Bind(PoolOnlyButton).To(vm => vm.SelectionOneCommand);
            // Follows the same numbering as the labels: the pool-and-spa button runs
            // SelectionThreeCommand and the spa-only button runs SelectionTwoCommand.
            set.Bind(PoolAndSpaButton).To(vm => vm.SelectionThreeCommand);
            set.Bind(SpaOnlyButton).To(vm => vm.SelectionTwoCommand);
            // Apply activates every binding above; before it runs, the labels keep their nib text
            // and the buttons have no command.
            set.Apply();
        }

        [Outlet]
        UILabel HeaderLabel { get; set; }

        /// <summary>
        /// Not bound in this cell; the selection images appear only in the RadioImageView outlets.
        /// </summary>
        [Outlet]
        UIImageView ImageViewOne { get; set; }

        [Outlet]
        UIImageView ImageViewThree { get; set; }

        [Outlet]
        UIImageView ImageViewTwo { get; set; }

        [Outlet]
        UIButton PoolAndSpaButton { get; set; }

        [Outlet]
        UILabel PoolAndSpaLabel { get; set; }

        [Outlet]
        UIButton PoolOnlyButton { get; set; }

        [Outlet]
        UILabel PoolOnlyLabel { get; set; }

        [Outlet]
        UIImageView RadioImageViewOne { get; set; }

        [Outlet]
        UIImageView RadioImageViewThree { get; set; }

        [Outlet]
        UIImageView RadioImageViewTwo { get; set; }

        [Outlet]
        UIButton SpaOnlyButton { get; set; }

        [Outlet]
        UILabel SpaOnlyLabel { get; set; }

        /// <summary>
        /// Each outlet is disposed only if it is set and is then cleared, so repeated calls are
        /// harmless.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (HeaderLabel != null)
            {
                HeaderLabel.Dispose();
                HeaderLabel = null;
            }

            if (ImageViewOne != null)
            {
                ImageViewOne.Dispose();
                ImageViewOne = null;
            }

            if (ImageViewThree != null)
            {
                ImageViewThree.Dispose();
                ImageViewThree = null;
            }

            if (ImageViewTwo != null)
            {
                ImageViewTwo.Dispose();
                ImageViewTwo = null;
            }

            if (PoolAndSpaButton != null)
            {
                PoolAndSpaButton.Dispose();
                PoolAndSpaButton = null;
            }

            if (PoolAndSpaLabel != null)
            {
                PoolAndSpaLabel.Dispose();
                PoolAndSpaLabel = null;
            }

            if (PoolOnlyButton != null)
            {
                PoolOnlyButton.Dispose();
                PoolOnlyButton = null;
            }

            if (PoolOnlyLabel != null)
            {
                PoolOnlyLabel.Dispose();
                PoolOnlyLabel = null;
            }

            if (RadioImageViewOne != null)
            {
                RadioImageViewOne.Dispose();
                RadioImageViewOne = null;
            }

            if (RadioImageViewThree != null)
            {
                RadioImageViewThree.Dispose();
                RadioImageViewThree = null;
            }

            if (RadioImageViewTwo != null)
            {
                RadioImageViewTwo.Dispose();
                RadioImageViewTwo = null;
            }

            if (SpaOnlyButton != null)
            {
                SpaOnlyButton.Dispose();
                SpaOnlyButton = null;
            }

            if (SpaOnlyLabel != null)
            {
                SpaOnlyLabel.Dispose();
                SpaOnlyLabel = null;
            }
        }
    }
}
