using Foundation;
using Ralmevik.iOS.Common.Extensions;
using Ralmevik.iOS.Common.Utilities;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.ViewModels;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Shows a header label bound to HeaderText of RoundedTextHeaderCellViewModel on a root view
    /// whose rounding is set through three write-only flags. Setting a flag to true applies its own
    /// rounded shape, and setting it to false clears every rounded shape. When flags are set one
    /// after another, the last one wins. For example, RoundTop = true followed by RoundBottom =
    /// false leaves no rounding at all.
    /// </summary>
    [Register("RoundedTextHeaderTableViewCell")]
    public class RoundedTextHeaderTableViewCell : BaseTableViewCell
    {
        static RoundedTextHeaderTableViewCell()
        {
        }

        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<RoundedTextHeaderTableViewCell, Ralmevik.Core.ViewModels.Cells.RoundedTextHeaderCellViewModel>();
            set.Bind(TextHeaderLabel).To(vm => vm.HeaderText);
            set.Apply();
        }

        /// <summary>
        /// Write-only; true rounds both the left and the right side of Root with the shared box
        /// radius and the Tertiary20 color.
        /// </summary>
        public bool RoundCorner
        {
            set
            {
                if (value)
                {
                    // The (int) cast drops any fraction of BoxCornerRadius, so a radius of 8.5
                    // would be applied as 8.
                    this.Root.Round(
                        left: true,
                        right: true,
                        radius: (int)BaseDimensions.BoxCornerRadius,
                        color: MaterialDesign.Tertiary20.ToPlatformColor());
                }
                else
                {
                    // All three flags share this clearing call, so false on any of them removes
                    // the shape that another flag set.
                    this.Root.ClearRoundShape();
                }
            }
        }

        public bool RoundTop
        {
            set
            {
                if (value)
                {
                    // Rounds only the top corners, with the same radius and color as RoundCorner.
                    this.Root.RoundTopOnly(
                      radius: (int)BaseDimensions.BoxCornerRadius,
                      color: MaterialDesign.Tertiary20.ToPlatformColor());
                }
                else
                {
                    this.Root.ClearRoundShape();
                }
            }
        }

        public bool RoundBottom
        {
            set
            {
                if (value)
                {
                    // Rounds only the bottom corners. This makes it the counterpart of RoundTop
                    // for the last row of a box.
                    this.Root.RoundBottomOnly(
                                radius: (int)BaseDimensions.BoxCornerRadius,
                                color: MaterialDesign.Tertiary20.ToPlatformColor());
                }
                else
                {
                    this.Root.ClearRoundShape();
                }
            }
        }

        /// <summary>
        /// Every rounding flag acts on this view, so it must be connected before any flag is set.
        /// </summary>
        [Outlet]
        private UIView Root { get; set; }

        [Outlet]
        private UILabel TextHeaderLabel { get; set; }

        #region Dispose
        private void ReleaseDesignerOutlets()
        {
        }
        #endregion
    }
}
