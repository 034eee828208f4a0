/*
 * Shows one pool's specification in a table row: a header plus size, sanitizer, type and surface
 * text, and a background colour, all read from a PoolSpecificationsCellViewModel. A table
 * registers the static Nib under Key and dequeues the cell with that key. Setup prepares the value
 * labels, then ApplyBindings wires them one-way to the view model, so view-model changes reach the
 * labels but nothing flows back. The title labels and BorderView come from the nib and take no
 * bindings here.
 */
using Foundation;
using Ralmevik.Core;
using Ralmevik.DTO.Enums;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.ViewModels.Cells;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Plugin.Color.Platforms.Ios;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Register exposes the class to the Objective-C runtime under this name, which lets the nib
    /// create instances of it.
    /// </summary>
    [Register("PoolSpecificationsTableViewCell")]
    public class PoolSpecificationsTableViewCell : BaseTableViewCell
    {
        /// <summary>
        /// Reuse identifier: a table registers Nib under this key and dequeues the cell with the
        /// same key.
        /// </summary>
        public static readonly NSString Key = new NSString("PoolSpecificationsTableViewCell");
        public static readonly UINib Nib;

        /// <summary>
        /// Runs once, before the type is first used, so every cell shares one nib loaded from the
        /// main bundle.
        /// </summary>
        static PoolSpecificationsTableViewCell()
        {
            Nib = UINib.FromName("PoolSpecificationsTableViewCell", NSBundle.MainBundle);
        }

        protected override void Setup()
        {
            base.Setup();

            // Update constraints
            SizeTextLabel.TranslatesAutoresizingMaskIntoConstraints = false;
            SanitizerTextLabel.TranslatesAutoresizingMaskIntoConstraints = false;
            TypeTextLabel.TranslatesAutoresizingMaskIntoConstraints = false;
            SurfaceTextLabel.TranslatesAutoresizingMaskIntoConstraints = false;
            // The type label keeps its nib alignment; only the surface, sanitizer and size values
            // are right-aligned.
            SurfaceTextLabel.TextAlignment = UITextAlignment.Right;
            SanitizerTextLabel.TextAlignment = UITextAlignment.Right;
            SizeTextLabel.TextAlignment = UITextAlignment.Right;
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            // Each property path below is resolved against PoolSpecificationsCellViewModel, the
            // cell's data context.
            var set = this.CreateBindingSet<PoolSpecificationsTableViewCell, PoolSpecificationsCellViewModel>();

            set.Bind(SizeTextLabel).To(m => m.SizeText).OneWay();
            set.Bind(SanitizerTextLabel).To(m => m.SanitizerText).OneWay();
            set.Bind(TypeTextLabel).To(m => m.PoolSpaType).OneWay();
            set.Bind(TitleTextLabel).To(m => m.HeaderText).OneWay();
            set.Bind(SurfaceTextLabel).To(m => m.SurfaceText).OneWay();
            // The view model supplies the colour; the converter turns it into the UIColor the cell
            // takes.
            set.Bind(this).For(v => v.BackgroundColor).To(vm => vm.BackgroundColor).WithConversion<MvxNativeColorValueConverter>();

            // None of the bindings above take effect until Apply runs.
            set.Apply();
        }

        [Outlet]
        UIView BorderView { get; set; }

        [Outlet]
        UILabel SanitizerTextLabel { get; set; }

        [Outlet]
        UILabel SanitizerTitleLabel { get; set; }

        [Outlet]
        UILabel SizeTextLabel { get; set; }

        [Outlet]
        UILabel SizeTitleLabel { get; set; }

        [Outlet]
        UILabel SurfaceTextLabel { get; set; }

        [Outlet]
        UILabel SurfaceTitleLabel { get; set; }

        [Outlet]
        UILabel TitleTextLabel { get; set; }

        [Outlet]
        UILabel TypeTextLabel { get; set; }

        [Outlet]
        UILabel TypeTitleLabel { get; set; }

        /// <summary>
        /// Disposes each outlet that is still set and then clears it, so a second call finds every
        /// outlet null and does nothing.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (BorderView != null)
            {
                BorderView.Dispose();
                BorderView = null;
            }

            if (SanitizerTextLabel != null)
            {
                SanitizerTextLabel.Dispose();
                SanitizerTextLabel = null;
            }

            if (SanitizerTitleLabel != null)
            {
                SanitizerTitleLabel.Dispose();
                SanitizerTitleLabel = null;
            }

            if (SizeTextLabel != null)
            {
                SizeTextLabel.Dispose();
                SizeTextLabel = null;
            }

            if (SizeTitleLabel != null)
            {
                SizeTitleLabel.Dispose();
                SizeTitleLabel = null;
            }

            if (SurfaceTextLabel != null)
            {
                SurfaceTextLabel.Dispose();
                SurfaceTextLabel = null;
            }

            if (SurfaceTitleLabel != null)
            {
                SurfaceTitleLabel.Dispose();
                SurfaceTitleLabel = null;
            }

            if (TitleTextLabel != null)
            {
                TitleTextLabel.Dispose();
                TitleTextLabel = null;
            }

            if (TypeTextLabel != null)
            {
                TypeTextLabel.Dispose();
                TypeTextLabel = null;
            }

            if (TypeTitleLabel != null)
            {
                TypeTitleLabel.Dispose();
                TypeTitleLabel = null;
            }
        }
    }
}
