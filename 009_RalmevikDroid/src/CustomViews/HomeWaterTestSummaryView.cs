/*
 * One row of a water test summary: a chemical colour swatch, an abbreviation, the measured value
 * with its unit and a status icon, and a gradient bar with an ideal-range band and a marker at the
 * measured value. Setting WaterTestingModel runs LoadData, which fills labels, colours and
 * visibilities at once and then invalidates the view. Geometry waits for OnDraw, which repaints
 * the gradient, then sizes the band and moves the marker, both by mapping values onto the bar
 * through GetTranslationForValue.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Droid.Tools;
using MvvmCross.Plugin.Color;
using MvvmCross.Plugin.Color.Platforms.Android;
using System;
using System.Drawing;
using Widget = Android.Widget;
using res = Ralmevik.Core.Tools.Extensions;
using static Android.Views.ViewGroup;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools;

namespace Ralmevik.Droid.CustomViews
{
    public class HomeWaterTestSummaryView : RelativeLayout
    {
        // VARIABLES
        WaterTestSummaryChemicalModel _waterTestingModel;
        Color _gradientBeginingColor = Core.Tools.Constants.Colors.White;
        Color _gradientEndColor = Core.Tools.Constants.Colors.PeacockBlue;
        /// <summary>
        /// Pixel inset, from 10 dp, kept at both ends of the gradient bar so that MinRange and
        /// MaxRange map inside its edges rather than onto them.
        /// </summary>
        float _gradientViewMargin;

        // PROPERTIES
        public WaterTestSummaryChemicalModel WaterTestingModel
        {
            get => _waterTestingModel;
            set
            {
                _waterTestingModel = value;
                LoadData();
            }
        }

        public Color GradientBeginingColor
        {
            get => _gradientBeginingColor;
            set { _gradientBeginingColor = value; }
        }

        public Color GradientEndColor
        {
            get => _gradientEndColor;
            set { _gradientEndColor = value; }
        }

        // VIEWS
        public View ChemicalColorView { get; private set; }
        public View GradientBackgroundView { get; private set; }
        public View IdealRangeView { get; private set; }
        public Widget.TextView AbbreviationLabel { get; private set; }
        public Widget.ImageView IconInfoImage { get; private set; }
        public Widget.ImageView MarkerView { get; private set; }
        public Widget.TextView TestValueLabel { get; private set; }
        public Widget.TextView UnitLabel { get; private set; }

        public HomeWaterTestSummaryView(Context context) : base(context)
        {
            Initialize();
        }

        public HomeWaterTestSummaryView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public HomeWaterTestSummaryView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        #region LifeCycle

        void Initialize()
        {
            var layout = LayoutInflater.FromContext(Context).Inflate(Resource.Layout.home_water_test_summary, this);

            ChemicalColorView = layout.FindViewById<View>(Resource.Id.chemicalColorView);
            GradientBackgroundView = layout.FindViewById<View>(Resource.Id.gradientBackgroundView);
            IdealRangeView = layout.FindViewById<View>(Resource.Id.idealRangeView);
            AbbreviationLabel = layout.FindViewById<Widget.TextView>(Resource.Id.abbreviationLabel);
            IconInfoImage = layout.FindViewById<Widget.ImageView>(Resource.Id.iconInfoImage);
            MarkerView = layout.FindViewById<Widget.ImageView>(Resource.Id.markerView);
            TestValueLabel = layout.FindViewById<Widget.TextView>(Resource.Id.testValueLabel);
            UnitLabel = layout.FindViewById<Widget.TextView>(Resource.Id.unitLabel);

            // A RelativeLayout is a ViewGroup, which skips OnDraw by default; clearing that flag
            // lets the OnDraw override below run. Here layout is this view, since inflating with
            // this as root returns the root.
            layout.SetWillNotDraw(false);
            _gradientViewMargin = 10.ConvertToPx(Context, Android.Util.ComplexUnitType.Dip);
        }

        protected override void OnDraw(Android.Graphics.Canvas canvas)
        {
            base.OnDraw(canvas);

            // Until a model is set there is nothing to place, so only the base drawing happens.
            if (WaterTestingModel == null)
            {
                return;
            }

            // Done at draw time because the positions come from measured widths, which are zero
            // before the first layout.
            SetGradient(WaterTestingModel);
            SetIdealRange(WaterTestingModel);
            PositionMarkerView(WaterTestingModel.CurrentValue);
        }
        #endregion

        #region Helpers

        void LoadData()
        {
            if (WaterTestingModel == null)
            {
                return;
            }

            GradientBeginingColor = WaterTestingModel.BeginGradientColor;
            GradientEndColor = WaterTestingModel.EndGradientColor;
            AbbreviationLabel.Text = WaterTestingModel.Abbreviation;
            ChemicalColorView.SetBackgroundColor(WaterTestingModel.WaterTestType.ToMvxColor().ToNativeColor());

            // A missing reading shows the not-available text in grey, with no unit and no marker,
            // and the icon made invisible rather than gone so its space stays reserved. The
            // ideal-range band keeps whatever visibility it already had.
            if (!WaterTestingModel.CurrentValue.HasValue)
            {
                TestValueLabel.TextSize = 17;
                TestValueLabel.Text = Strings.N_A;
                TestValueLabel.SetTextColor(Colors.CoolGrey.ToNativeColor());
                UnitLabel.Visibility = ViewStates.Gone;
                IconInfoImage.Visibility = ViewStates.Invisible;
                MarkerView.Visibility = ViewStates.Gone;
            }
            else
            {
                TestValueLabel.TextSize = 20;
                TestValueLabel.Text = ((float)WaterTestingModel.CurrentValue).UpToOneDecimalPlace();
                // Green when the value is inside the ideal range, red otherwise; the same test
                // picks the ideal or alert icon below.
                TestValueLabel.SetTextColor(WaterTestingModel.IsValueWithinIdealRange ? Colors.HomeTestIdealGreen.ToNativeColor() : Colors.HomeTestNotIdealRed.ToNativeColor());
                UnitLabel.Text = WaterTestHelper.GetWaterTestUnit(WaterTestingModel.WaterTestType);
                // An empty or null unit hides the label.
                UnitLabel.Visibility = string.IsNullOrEmpty(UnitLabel.Text) ? ViewStates.Gone : ViewStates.Visible;
                IconInfoImage.Visibility = ViewStates.Visible;

                var icon = ContextCompat.GetDrawable(Context, WaterTestingModel.IsValueWithinIdealRange ? Resource.Drawable.ic_test_ideal : Resource.Drawable.ic_test_alert);
                IconInfoImage.SetImageDrawable(icon);
                IdealRangeView.Visibility = WaterTestingModel.MaxIdealRange > WaterTestingModel.MinIdealRange ? ViewStates.Visible : ViewStates.Gone;
                MarkerView.Visibility = ViewStates.Visible;
            }

            // Triggers OnDraw, which places the band and marker for the new values.
            Invalidate();
        }

        void SetGradient(WaterTestSummaryChemicalModel value)
        {
            int[] colors = new int[] { GradientBeginingColor.ToArgb(), GradientEndColor.ToArgb() };
            var gradient = new Android.Graphics.Drawables.GradientDrawable(Android.Graphics.Drawables.GradientDrawable.Orientation.LeftRight, colors);
            gradient.SetCornerRadius(Height / 2f);
            GradientBackgroundView.Background = gradient;
        }

        void PositionMarkerView(float? value)
        {
            if (value == null)
            { return; }

            // A zero or negative range would divide by zero or invert the mapping, so the marker
            // is left where it was.
            if (WaterTestingModel.MaxRange - WaterTestingModel.MinRange <= 0)
            { return; }

            float translation = GetTranslationForValue((float)value, WaterTestingModel.MinRange, WaterTestingModel.MaxRange);
            var laserParams = (MarginLayoutParams)MarkerView.LayoutParameters;
            // Subtracting half the marker's width centres it on the value.
            laserParams.LeftMargin = (int)translation - laserParams.Width / 2;
            MarkerView.LayoutParameters = laserParams;
        }

        void SetIdealRange(WaterTestSummaryChemicalModel value)
        {
            if (value == null)
            { return; }

            var min = value.MinIdealRange;
            var max = value.MaxIdealRange;

            // Equal ends mean an empty band, so its previous size and position are kept.
            if (Math.Abs(max - min) < float.Epsilon)
            { return; }

            var x = GetTranslationForValue(min, value.MinRange, value.MaxRange);
            // Example on a 0 to 10 scale with a 280 px span and a 20 px margin: min 2 gives x = 76
            // and max 4 gives 132, so the band is 56 px wide.
            var width = GetTranslationForValue(max, value.MinRange, value.MaxRange) - x;
            var laserParams = (MarginLayoutParams)IdealRangeView.LayoutParameters;
            laserParams.Width = (int)width;
            laserParams.LeftMargin = (int)x;
            IdealRangeView.LayoutParameters = laserParams;
        }

        /// <summary>
        /// Maps a value linearly onto the bar's width minus both margins, then shifts it by one
        /// margin. Example: bar 320 px, margin 20 px, range 0 to 10, value 5 gives 5 * 280 / 10 +
        /// 20 = 160 px. Values outside the range land outside the margins, and maxRange must differ
        /// from minRange.
        /// </summary>
        float GetTranslationForValue(float value, float minRange, float maxRange)
        {
            float width = GradientBackgroundView.Width - (_gradientViewMargin * 2);
            float diff = maxRange - minRange;
            float val = (value - minRange) * width / diff + _gradientViewMargin;
            return val;
        }
        #endregion
    }
}
