/*
 * Shows one chemical's sample on a horizontal colour scale, for use with MvvmCross bindings.
 * WaterTestingModel only stores the ranges. Setting SampleValue then colours the swatch and shadow
 * from the range holding the sample and formats the value. It also slides the marker along
 * GradientView by its leading constraint and settles the info icon's visibility together with
 * InfoIconVisible. AwakeFromNib records the icon's designed height so it can be collapsed and
 * restored. Each layout pass rebuilds the gradient layer from the two stored colours, and
 * read-only My* properties expose the private outlets.
 */
using System;
using System.Linq;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.Constants;
using Ralmevik.Core.Models;
using MvvmCross.Platforms.Ios.Binding.Views;
using UIKit;
using Ralmevik.iOS.Tools.Extensions;
using MvvmCross.Plugin.Color.Platforms.Ios;

namespace Ralmevik.iOS
{
    [Register("WaterTestSummaryView")]
    public class WaterTestSummaryView : MvxView
    {
        private CAGradientLayer _gradientLayer;
        /// <summary>
        /// Horizontal inset on each side of the gradient and of the value scale.
        /// </summary>
        private nfloat _gradientViewMargin;
        /// <summary>
        /// The icon height from the nib, captured in Setup and restored whenever the icon is shown.
        /// </summary>
        private nfloat _infoIconHeight;
        private WaterTestSummaryChemicalModel _waterTestingModel;
        private float? _sampleValue;
        private bool _infoIconVisible;
        private System.Drawing.Color _gradientBeginingColor;
        private System.Drawing.Color _gradientEndColor;

        public UILabel MyAbbreviationLabel => AbbreviationLabel;
        public UIView MyChemicalColorView => ChemicalColorView;
        public UIView MyChemicalShadowView => ChemicalShadowView;
        public UIView MyContainerShadowView => ContainerShadowView;
        public UIView MyGradientView => GradientView;
        public UILabel MyIdealLabel => IdealLabel;
        public UIView MyIdealRangeView => IdealRangeView;
        public NSLayoutConstraint MyInfoIconHeightConstraint => InfoIconHeightConstraint;
        public UIImageView MyInfoIconImageView => InfoIconImageView;
        public UIView MyMarkerView => MarkerView;
        public NSLayoutConstraint MyMarkerViewLeadingConstraint => MarkerViewLeadingConstraint;
        public UILabel MyMaxRangeLabel => MaxRangeLabel;
        public UILabel MyMinRangeLabel => MinRangeLabel;
        public UILabel MyNotEnteredLabel => NotEnteredLabel;
        public UILabel MySampleValueLabel => SampleValueLabel;

        public WaterTestSummaryChemicalModel WaterTestingModel
        {
            get { return _waterTestingModel; }
            set
            {
                // Only stores the model; nothing is redrawn until SampleValue is set, and a
                // non-null sample needs the model already in place because its ranges are read
                // then.
                _waterTestingModel = value;
            }
        }

        public float? SampleValue
        {
            set
            {
                _sampleValue = value;
                // Marker and icon both depend on the new sample, so both are refreshed on each
                // assignment.
                PositionMarkerView(_sampleValue);
                UpdateInfoIconVisibility();
            }
        }

        public bool InfoIconVisible
        {
            set
            {
                _infoIconVisible = value;
                // Only the flag changes here; the icon still stays hidden while there is no
                // sample.
                UpdateInfoIconVisibility();
            }
        }

        public System.Drawing.Color GradientBeginingColor
        {
            set
            {
                _gradientBeginingColor = value;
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
        UIView ChemicalShadowView { get; set; }

        [Outlet]
        UIView ContainerShadowView { get; set; }

        [Outlet]
        UIView GradientView { get; set; }

        [Outlet]
        UILabel IdealLabel { get; set; }

        [Outlet]
        NSLayoutConstraint IdealRangeLeadingConstraint { get; set; }

        [Outlet]
        UIView IdealRangeView { get; set; }

        [Outlet]
        NSLayoutConstraint IdealRangeWidthConstraint { get; set; }

        [Outlet]
        NSLayoutConstraint InfoIconHeightConstraint { get; set; }

        [Outlet]
        UIImageView InfoIconImageView { get; set; }

        [Outlet]
        UIView MarkerView { get; set; }

        [Outlet]
        NSLayoutConstraint MarkerViewLeadingConstraint { get; set; }

        [Outlet]
        UILabel MaxRangeLabel { get; set; }

        [Outlet]
        UILabel MinRangeLabel { get; set; }

        [Outlet]
        UILabel NotEnteredLabel { get; set; }

        [Outlet]
        UILabel SampleValueLabel { get; set; }

        private void UpdateInfoIconVisibility()
        {
            var hasSampleValue = _sampleValue.HasValue;
            // Both conditions are needed: a flag of true with no sample still hides the icon.
            var shouldShowIcon = hasSampleValue && _infoIconVisible;

            // Collapsing the height constraint to 0 removes the icon's space from the layout, and
            // the alpha hides it; showing it restores the height captured in Setup.
            InfoIconHeightConstraint.Constant = shouldShowIcon ? _infoIconHeight : 0;
            InfoIconImageView.Alpha = shouldShowIcon ? 1 : 0;
        }

        public WaterTestSummaryView() : base()
        {
        }

        public WaterTestSummaryView(IntPtr handle) : base(handle)
        {
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            Setup();
        }

        protected void Setup()
        {
            // Captured from the nib before any code changes the constant; until Setup runs, the
            // stored height is 0.
            _infoIconHeight = InfoIconHeightConstraint.Constant;
        }

        public override void LayoutSubviews()
        {
            base.LayoutSubviews();

            // Removing the previous layer keeps a single gradient in GradientView, and rebuilding
            // on every layout keeps the layer's frame in step with GradientView's current bounds.
            if (_gradientLayer != null)
            {
                _gradientLayer.RemoveFromSuperLayer();
            }

            MakeGradient(_gradientBeginingColor.ToNativeColor(), _gradientEndColor.ToNativeColor());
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
            _gradientLayer.Locations = new NSNumber[] { 0, 1 };
            // Equal y values on both points make the gradient run horizontally, from the left
            // colour to the right colour.
            _gradientLayer.StartPoint = new CGPoint(0.0, 0.0);
            _gradientLayer.EndPoint = new CGPoint(1.0, 0.0);

            // Index 0 places the gradient below GradientView's other sublayers, keeping its
            // subviews on top.
            GradientView.Layer.InsertSublayer(_gradientLayer, 0);
        }

        private void PositionMarkerView(float? value)
        {
            // No sample: grey swatch, white shadow, and both the value label and the marker
            // hidden; the marker constraint is left as it was.
            if (value is null)
            {
                ChemicalColorView.BackgroundColor = UIColor.LightGray;
                ChemicalShadowView.BackgroundColor = UIColor.White;
                SampleValueLabel.Text = "";
                SampleValueLabel.Hidden = true;
                MarkerView.Hidden = true;

                return;
            }

            // Both bounds are inclusive and the first match wins, so with ranges 0–5 and 5–10 a
            // value of 5 takes the first range's colour. A value outside every range gets white
            // colours and a hidden label and marker.
            var chemicalModel = _waterTestingModel
                .WaterTestSummaryChemicalRanges.FirstOrDefault(x => value <= x.MaxValue && value >= x.MinValue);

            ChemicalColorView.BackgroundColor = chemicalModel?.ColorCode.ToNativeColor() ?? UIColor.White;
            ChemicalShadowView.BackgroundColor = chemicalModel?.ColorCode.ToNativeColor() ?? UIColor.White;
            // The 00.0 format pads to two integer digits and one decimal: 7.4 shows as 07.4, and
            // 12.5 as 12.5.
            SampleValueLabel.Text = $"{(value):00.0}" ?? "";
            SampleValueLabel.Hidden = chemicalModel is null;

            MarkerView.Hidden = chemicalModel is null;

            // The scale runs from the first range's minimum to the last range's maximum; the
            // constraint is still computed for an out-of-range value, although the marker is
            // hidden.
            var totalRange = _waterTestingModel
                .WaterTestSummaryChemicalRanges[^1].MaxValue - _waterTestingModel
                .WaterTestSummaryChemicalRanges[0].MinValue;

            // The width is GradientView's frame at call time less the margin on both sides, so a
            // sample set before layout uses whatever width the view has then.
            var parentWidth = GradientView.Layer.Frame.Width - ((nfloat)_gradientViewMargin * 2);

            // Half the marker's width is subtracted to centre it on the value. Example: scale 6 to
            // 9, width 300, marker 12 wide and a sample of 7.5 give 1.5 × 300 / 3 − 6 = 144; a
            // negative span centres the marker on the left edge.
            MarkerViewLeadingConstraint.Constant = totalRange >= 0
                ? ((nfloat)(value.Value - _waterTestingModel.WaterTestSummaryChemicalRanges[0].MinValue) * parentWidth / (nfloat)(totalRange)) - MarkerView.Layer.Frame.Width / 2
                : 0 - MarkerView.Layer.Frame.Width / 2
                ;
        }

        private void SetIdealRange(WaterTestSummaryChemicalModel value)
        {
            if (value is null)
            {
                return;
            }

            var totalRange = _waterTestingModel.WaterTestSummaryChemicalRanges[^1].MaxValue - _waterTestingModel.WaterTestSummaryChemicalRanges[0].MinValue;
            var parentWidth = GradientView.Layer.Frame.Width - ((nfloat)_gradientViewMargin * 2);

            // The band starts at IdealRangeMin and reaches IdealRangeMax on the same scale as the
            // marker. Example: scale 6 to 9, width 300 and an ideal band of 7 to 8 give leading
            // 100 and width 100; a negative span starts the band at mid-width with the full width.
            IdealRangeLeadingConstraint.Constant = totalRange >= 0
                    ? (nfloat)(value.IdealRangeMin - _waterTestingModel.WaterTestSummaryChemicalRanges[0].MinValue) * parentWidth / (nfloat)(totalRange)
                    : parentWidth / 2;

            IdealRangeWidthConstraint.Constant = totalRange >= 0
                ? ((nfloat)(value.IdealRangeMax - value.IdealRangeMin) * parentWidth / (nfloat)(totalRange))
                : parentWidth;

            // Lays out GradientView and its subviews right away, so the new constants take effect
            // before the next update cycle.
            GradientView.LayoutIfNeeded();
        }

        /// <summary>
        /// Disposes each connected outlet and sets it to null, so later null checks treat it as
        /// gone.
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

            if (ChemicalShadowView != null)
            {
                ChemicalShadowView.Dispose();
                ChemicalShadowView = null;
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

            if (IdealLabel != null)
            {
                IdealLabel.Dispose();
                IdealLabel = null;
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

            if (InfoIconHeightConstraint != null)
            {
                InfoIconHeightConstraint.Dispose();
                InfoIconHeightConstraint = null;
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

            if (MaxRangeLabel != null)
            {
                MaxRangeLabel.Dispose();
                MaxRangeLabel = null;
            }

            if (MinRangeLabel != null)
            {
                MinRangeLabel.Dispose();
                MinRangeLabel = null;
            }

            if (NotEnteredLabel != null)
            {
                NotEnteredLabel.Dispose();
                NotEnteredLabel = null;
            }

            if (SampleValueLabel != null)
            {
                SampleValueLabel.Dispose();
                SampleValueLabel = null;
            }
        }
    }
}
