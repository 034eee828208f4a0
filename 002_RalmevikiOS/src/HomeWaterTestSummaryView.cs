/*
 * Draws one chemical's reading on a horizontal colour scale. Assigning WaterTestingModel fills the
 * swatch and labels. It then moves the marker and the ideal-band view by changing their leading
 * and width constraints. Values map linearly from the first range's minimum to the last range's
 * maximum, across GradientView's width less its left layout margin on each side. The margin is
 * read once in AwakeFromNib, and every layout pass rebuilds the gradient layer from the two stored
 * colours.
 */
using System;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.Constants;
using Ralmevik.Core.Models;
using Ralmevik.iOS.Tools.Extensions;
using UIKit;
using MvvmCross.Plugin.Color.Platforms.Ios;

namespace Ralmevik.iOS
{
    [Register("HomeWaterTestSummaryView")]
    public class HomeWaterTestSummaryView : UIView
    {
        /// <summary>
        /// The gradient sublayer currently in GradientView; null until the first layout pass, then
        /// replaced on each one.
        /// </summary>
        private CAGradientLayer _gradientLayer;
        /// <summary>
        /// Horizontal inset applied on both sides of the gradient and of the value scale; taken
        /// from GradientView's left layout margin.
        /// </summary>
        private nfloat _gradientViewMargin;
        private WaterTestSummaryChemicalModel _waterTestingModel;
        private System.Drawing.Color _gradientBeginingColor;
        private System.Drawing.Color _gradientEndColor;

        public WaterTestSummaryChemicalModel WaterTestingModel
        {
            get { return _waterTestingModel; }
            set
            {
                // Stored before the two calls, because both read this field rather than only their
                // argument.
                _waterTestingModel = value;
                // The marker shows the reading (or "not entered") on the model's scale, over its
                // ideal band.
                PositionMarkerView(value?.CurrentValue);
                SetIdealRange(value);
            }
        }

        public System.Drawing.Color GradientBeginingColor
        {
            set
            {
                _gradientBeginingColor = value;
                // Before the first layout there is no layer yet; the stored colour is picked up
                // when MakeGradient builds it.
                if (_gradientLayer != null)
                {
                    _gradientLayer.Colors = new[] { value.ToNativeColor().CGColor, _gradientEndColor.ToNativeColor().CGColor };
                }
            }
        }
        public System.Drawing.Color GradientEndColor
        {
            set
            {
                _gradientEndColor = value;
                if (_gradientLayer != null)
                {
                    _gradientLayer.Colors = new[] { _gradientBeginingColor.ToNativeColor().CGColor, value.ToNativeColor().CGColor };
                }
            }
        }

        [Outlet]
        UILabel AbbreviationLabel { get; set; }

        [Outlet]
        UIView ChemicalColorView { get; set; }

        [Outlet]
        UIView ChemicalUnitHolder { get; set; }

        [Outlet]
        UILabel ChemicalUnitLabel { get; set; }

        [Outlet]
        UIView ContainerShadowView { get; set; }

        [Outlet]
        UIView GradientView { get; set; }

        [Outlet]
        NSLayoutConstraint IdealRangeLeadingConstraint { get; set; }

        [Outlet]
        UIView IdealRangeView { get; set; }

        [Outlet]
        NSLayoutConstraint IdealRangeWidthConstraint { get; set; }

        [Outlet]
        UIImageView InfoIconImageView { get; set; }

        [Outlet]
        UIImageView MarkerView { get; set; }

        [Outlet]
        NSLayoutConstraint MarkerViewLeadingConstraint { get; set; }

        [Outlet]
        NSLayoutConstraint MarkerViewLeadingContraint { get; set; }

        [Outlet]
        UIView OnlyInStoreOverlay { get; set; }

        [Outlet]
        UILabel TestValueLabel { get; set; }

        public HomeWaterTestSummaryView() : base()
        {
        }

        /// <summary>
        /// Used when the runtime wraps an existing native view, such as one loaded from a nib.
        /// </summary>
        public HomeWaterTestSummaryView(IntPtr handle) : base(handle)
        {
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            Setup();
        }

        protected void Setup()
        {
            LoadData();
        }

        public override void LayoutSubviews()
        {
            base.LayoutSubviews();

            // Removing the old layer first keeps a single gradient in GradientView; without it
            // each layout pass would stack another layer.
            if (_gradientLayer != null)
            {
                _gradientLayer.RemoveFromSuperLayer();
            }

            // Rebuilt rather than resized so the layer's frame matches GradientView's current
            // bounds.
            MakeGradient(_gradientBeginingColor.ToNativeColor(), _gradientEndColor.ToNativeColor());
        }

        private void LoadData()
        {
            _gradientViewMargin = GradientView.LayoutMargins.Left;
        }

        private void MakeGradient(UIColor start, UIColor end)
        {
            _gradientLayer = new CAGradientLayer();

            _gradientLayer.Colors = new[] { start.CGColor, end.CGColor };
            var gradientWidth = GradientView.Bounds.Width -
                (_gradientViewMargin * 2);
            _gradientLayer.Frame = new CGRect(x: _gradientViewMargin, y: 0, width: gradientWidth
                , height: GradientView.Bounds.Height);
            _gradientLayer.CornerRadius = 8;
            // Stops at 0 and 1, with start and end points at mid-height, spread the two colours
            // evenly from the left edge to the right edge.
            _gradientLayer.Locations = new NSNumber[] { 0, 1 };
            _gradientLayer.StartPoint = new CGPoint(0, 0.5);
            _gradientLayer.EndPoint = new CGPoint(1, 0.5);

            // Index 0 puts the gradient beneath GradientView's other sublayers, so its subviews
            // stay on top.
            GradientView.Layer.InsertSublayer(_gradientLayer, 0);
        }

        private void PositionMarkerView(float? value)
        {
            // No reading: grey swatch and the empty-text constant in both value labels; the
            // abbreviation is still shown when a model is present, and the marker keeps its last
            // position.
            if (value is null)
            {
                ChemicalColorView.BackgroundColor = UIColor.LightGray;
                ChemicalUnitLabel.Text = AppConstants.waterChemicalEmptyText;
                TestValueLabel.Text = AppConstants.waterChemicalEmptyText;
                AbbreviationLabel.Text = _waterTestingModel?.AbbreviationName.ToUpper();

                return;
            }

            // Colour and unit come from the first range, wherever the reading falls.
            var chemicalModel = _waterTestingModel.WaterTestSummaryChemicalRanges[0];

            ChemicalColorView.BackgroundColor = chemicalModel.ColorCode.ToNativeColor();
            ChemicalUnitLabel.Text = $"{AppConstants.waterChemicalUnitText} {chemicalModel.Unit}";
            TestValueLabel.Text = $"{(value)}";
            AbbreviationLabel.Text = _waterTestingModel.AbbreviationName.ToUpper();

            // The scale spans the first range's minimum to the last range's maximum; widths come
            // from GradientView's frame at the time of the call, so a model set before layout uses
            // whatever width the view has then.
            var totalRange = _waterTestingModel.WaterTestSummaryChemicalRanges[^1].MaxValue - _waterTestingModel.WaterTestSummaryChemicalRanges[0].MinValue;
            var parentWidth = GradientView.Layer.Frame.Width - ((nfloat)_gradientViewMargin * 2);

            // Half the marker's width is subtracted so its centre sits on the value. Example:
            // ranges 0 to 10, scale width 200, marker 20 wide and a reading of 2.5 give 2.5 × 200
            // / 10 − 10 = 40; a negative span puts the centre on the scale's left edge.
            MarkerViewLeadingContraint.Constant = totalRange >= 0
                ? ((nfloat)(value.Value - chemicalModel.MinValue) * parentWidth / (nfloat)(totalRange)) - MarkerView.Layer.Frame.Width / 2
                : 0 - MarkerView.Layer.Frame.Width / 2
                ;
        }

        private void SetIdealRange(WaterTestSummaryChemicalModel value)
        {
            // A null model leaves the band where it was.
            if (value is null)
            {
                return;
            }

            // Here the span is measured from the model's own MinValue, and so is the band's start.
            var totalRange = _waterTestingModel.WaterTestSummaryChemicalRanges[^1].MaxValue - value.MinValue;
            var parentWidth = GradientView.Layer.Frame.Width - ((nfloat)_gradientViewMargin * 2);

            // Example: MinValue 0, span 10, width 200 and an ideal band of 2 to 4 give leading 2 ×
            // 200 / 10 = 40 and width (4 − 2) × 200 / 10 = 40; a negative span draws the band
            // across the whole width from the left.
            IdealRangeLeadingConstraint.Constant = totalRange >= 0
                    ? (nfloat)(value.IdealRangeMin - value.MinValue) * parentWidth / (nfloat)(totalRange)
                    : 0;

            IdealRangeWidthConstraint.Constant = totalRange >= 0
                ? ((nfloat)(value.IdealRangeMax - value.IdealRangeMin) * parentWidth / (nfloat)(totalRange))
                : parentWidth;

            // Forces a layout pass on IdealRangeView right away rather than at the next update
            // cycle.
            IdealRangeView.LayoutIfNeeded();
        }

        /// <summary>
        /// Disposes each connected outlet and sets it to null, so later null checks see it as gone.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (AbbreviationLabel != null)
            {
                AbbreviationLabel.Dispose();
                AbbreviationLabel = null;
            }

            if (ChemicalColorView != null)
            {
                ChemicalColorView.Dispose();
                ChemicalColorView = null;
            }

            if (ChemicalUnitHolder != null)
            {
                ChemicalUnitHolder.Dispose();
                ChemicalUnitHolder = null;
            }

            if (ChemicalUnitLabel != null)
            {
                ChemicalUnitLabel.Dispose();
                ChemicalUnitLabel = null;
            }

            if (ContainerShadowView != null)
            {
                ContainerShadowView.Dispose();
                ContainerShadowView = null;
            }

            if (GradientView != null)
            {
                GradientView.Dispose();
                GradientView = null;
            }

            if (IdealRangeLeadingConstraint != null)
            {
                IdealRangeLeadingConstraint.Dispose();
                IdealRangeLeadingConstraint = null;
            }

            if (IdealRangeView != null)
            {
                IdealRangeView.Dispose();
                IdealRangeView = null;
            }

            if (IdealRangeWidthConstraint != null)
            {
                IdealRangeWidthConstraint.Dispose();
                IdealRangeWidthConstraint = null;
            }

            if (InfoIconImageView != null)
            {
                InfoIconImageView.Dispose();
                InfoIconImageView = null;
            }

            if (MarkerView != null)
            {
                MarkerView.Dispose();
                MarkerView = null;
            }

            if (MarkerViewLeadingConstraint != null)
            {
                MarkerViewLeadingConstraint.Dispose();
                MarkerViewLeadingConstraint = null;
            }

            if (MarkerViewLeadingContraint != null)
            {
                MarkerViewLeadingContraint.Dispose();
                MarkerViewLeadingContraint = null;
            }

            if (OnlyInStoreOverlay != null)
            {
                OnlyInStoreOverlay.Dispose();
                OnlyInStoreOverlay = null;
            }

            if (TestValueLabel != null)
            {
                TestValueLabel.Dispose();
                TestValueLabel = null;
            }
        }
    }
}
