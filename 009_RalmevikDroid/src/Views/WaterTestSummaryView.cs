/*
 * Draws one chemical's water test result as a horizontal gradient bar. The bar carries a marker
 * for the sampled value, a shaded ideal band with its label, min and max labels, and a colored
 * abbreviation badge. Callers set the text, color and visibility properties, then assign
 * WaterTestingModel, whose setter invalidates the view; every subview update then happens in
 * OnDraw. Changing the other properties alone does not request a redraw. Values are placed on the
 * bar by GetTranslationForValue, a linear map from the model's MinRange to MaxRange onto the
 * gradient view's width minus a margin at each end.
 */
using System;
using System.Drawing;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using Ralmevik.Core.Models;
using Ralmevik.DTO.Constants;
using Ralmevik.Droid.Tools;
using MvvmCross.Plugin.Color.Platforms.Android;

namespace Ralmevik.Droid.Views
{
    public class WaterTestSummaryView : RelativeLayout
    {
        /// <summary>
        /// Read on every draw. While it is null, OnDraw only paints the gradient.
        /// </summary>
        WaterTestSummaryChemicalModel _waterTestingModel;
        /// <summary>
        /// 10dp converted to pixels, kept clear at each end of the gradient when values are mapped
        /// to positions.
        /// </summary>
        float _gradientViewMargin;

        public string NotEnteredText { get; set; }
        public string IdealText { get; set; }
        public string InStoreText { get; set; }
        public string MinRange { get; set; }
        public string MaxRange { get; set; }
        public string SampleValue { get; set; }
        public Color ChemicalColor { get; set; }
        public string Abbreviation { get; set; }
        public WaterTestType WaterTestType { get; set; }

        public WaterTestSummaryChemicalModel WaterTestingModel
        {
            get => _waterTestingModel;
            set
            {
                _waterTestingModel = value;
                // Invalidate schedules OnDraw, which is where all subviews are updated from the
                // model.
                Invalidate();
            }
        }

        public bool IdealRangeVisible { get; set; }
        public bool MarkerVisible { get; set; }
        public bool MinMaxRangeVisible { get; set; }
        public bool NotEnteredVisible { get; set; }
        public bool InfoIconVisible { get; set; }
        public Color GradientBeginingColor { get; set; }
        public Color GradientEndColor { get; set; }

        public View GradientBackgroundView { get; private set; }
        public RelativeLayout MarkerLayout { get; private set; }
        public RelativeLayout TypeIcon { get; private set; }
        public View IdealRangeView { get; private set; }
        public TextView MinValueLabel { get; private set; }
        public TextView MaxValueLabel { get; private set; }
        public TextView MarkerValueLabel { get; private set; }
        public TextView TestTypeLabel { get; private set; }
        public TextView IdealLabel { get; private set; }
        public TextView NotEnteredLabel { get; private set; }
        public ImageView IconInfoImage { get; private set; }

        public WaterTestSummaryView(Context context) : base(context)
        {
            Initialize();
        }

        public WaterTestSummaryView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public WaterTestSummaryView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        void Initialize()
        {
            // Inflating with this view as the root attaches the layout's children directly to it,
            // so view is this layout.
            var view = LayoutInflater.FromContext(Context).Inflate(Resource.Layout.view_water_test_summary, this);

            GradientBackgroundView = view.FindViewById<View>(Resource.Id.gradientView);
            MarkerLayout = view.FindViewById<RelativeLayout>(Resource.Id.markerLayout);
            IdealRangeView = view.FindViewById<View>(Resource.Id.idealRangeView);
            MinValueLabel = view.FindViewById<TextView>(Resource.Id.minValueLabel);
            MaxValueLabel = view.FindViewById<TextView>(Resource.Id.maxValueLabel);
            MarkerValueLabel = view.FindViewById<TextView>(Resource.Id.markerValueLabel);
            TestTypeLabel = view.FindViewById<TextView>(Resource.Id.typeLabel);
            TypeIcon = view.FindViewById<RelativeLayout>(Resource.Id.typeIcon);
            IdealLabel = view.FindViewById<TextView>(Resource.Id.idealLabel);
            NotEnteredLabel = view.FindViewById<TextView>(Resource.Id.notEnteredLabel);
            IconInfoImage = view.FindViewById<ImageView>(Resource.Id.infoIcon);

            // A layout normally skips OnDraw. Clearing this flag is what makes OnDraw, and so
            // every update below, run.
            view.SetWillNotDraw(false);

            _gradientViewMargin = UIExtensions.ConvertToPx(10, Context, ComplexUnitType.Dip);
        }

        protected override void OnDraw(Android.Graphics.Canvas canvas)
        {
            base.OnDraw(canvas);

            // Both calls run before the null check. The gradient is therefore painted even without
            // a model, and SetIdealRange returns early on null by itself.
            SetGradient(WaterTestingModel);
            SetIdealRange(WaterTestingModel);
            // The remaining steps read the model directly, so they wait until a model is assigned.
            if (WaterTestingModel == null)
            {
                return;
            }
            // A null CurrentValue leaves the marker where it was.
            PositionMarkerView(WaterTestingModel.CurrentValue);
            SetLabelsAndColors();
            ToggleViewElements(WaterTestingModel);
        }

        void ToggleViewElements(WaterTestSummaryChemicalModel value)
        {
            // Hidden elements use Invisible, so they keep their space; only the info icon uses
            // Gone.
            MarkerLayout.Visibility = MarkerVisible ? ViewStates.Visible : ViewStates.Invisible;
            IdealRangeView.Visibility = IdealRangeVisible ? ViewStates.Visible : ViewStates.Invisible;
            IdealLabel.Visibility = IdealRangeVisible ? ViewStates.Visible : ViewStates.Invisible;
            MinValueLabel.Visibility = MinMaxRangeVisible ? ViewStates.Visible : ViewStates.Invisible;
            MaxValueLabel.Visibility = MinMaxRangeVisible ? ViewStates.Visible : ViewStates.Invisible;
            NotEnteredLabel.Visibility = NotEnteredVisible ? ViewStates.Visible : ViewStates.Invisible;
            IconInfoImage.Visibility = InfoIconVisible ? ViewStates.Visible : ViewStates.Gone;
        }

        void SetLabelsAndColors()
        {
            IdealLabel.Text = IdealText;
            NotEnteredLabel.Text = NotEnteredText;
            MarkerValueLabel.Text = SampleValue;
            MinValueLabel.Text = MinRange;
            MaxValueLabel.Text = MaxRange;
            TestTypeLabel.Text = Abbreviation;

            // A new badge drawable with a 2dp white border and 8dp corners is built on every draw.
            var iconBackground = new GradientDrawable();
            iconBackground.SetColor(ChemicalColor.ToNativeColor());
            iconBackground.SetStroke((int)UIExtensions.ConvertToPx(2, Context, ComplexUnitType.Dip), Android.Graphics.Color.White);
            iconBackground.SetCornerRadius(UIExtensions.ConvertToPx(8, Context, ComplexUnitType.Dip));
            TypeIcon.Background = iconBackground;

            // Chooses the ideal icon when the value is within the ideal range, and the warning
            // icon otherwise.
            IconInfoImage.SetImageResource(WaterTestingModel.IsValueWithinIdealRange ? Resource.Drawable.info_ideal : Resource.Drawable.warning_info);
        }

        void SetGradient(WaterTestSummaryChemicalModel value)
        {
            var colors = new int[] { GradientBeginingColor.ToNativeColor(), GradientEndColor.ToNativeColor() };
            var gradient = new GradientDrawable(GradientDrawable.Orientation.LeftRight, colors);
            // A corner radius of half the height rounds both ends fully. Height is 0 before the
            // first layout, which gives square corners.
            gradient.SetCornerRadius(Height / 2f);
            GradientBackgroundView.Background = gradient;
        }

        void PositionMarkerView(float? value)
        {
            if (!value.HasValue)
            {
                return;
            }

            // A zero or reversed range would divide by zero or flip the mapping in
            // GetTranslationForValue, so the marker stays put.
            if (WaterTestingModel.MaxRange - WaterTestingModel.MinRange <= 0f)
            {
                return;
            }

            var translation = GetTranslationForValue(value.Value, WaterTestingModel.MinRange, WaterTestingModel.MaxRange);
            var layoutParams = (ViewGroup.MarginLayoutParams)MarkerLayout.LayoutParameters;
            // Subtracting half the marker's width centres it on the value: a 40px marker at
            // position 200 gets LeftMargin 180.
            layoutParams.LeftMargin = (int)translation - layoutParams.Width / 2;
            MarkerLayout.LayoutParameters = layoutParams;
        }

        void SetIdealRange(WaterTestSummaryChemicalModel value)
        {
            if (value == null)
            {
                return;
            }

            var minIdeal = value.MinIdealRange;
            var maxIdeal = value.MaxIdealRange;

            // Equal ideal bounds would give a band of no width, so the band and label keep their
            // previous layout.
            if (Math.Abs(maxIdeal - minIdeal) < float.Epsilon)
            {
                return;
            }

            // Example: a range of 0 to 10 on a 220px bar with 10px margins gives 20px per unit.
            // Ideal 2 to 4 then yields start 50 and width 40.
            var start = GetTranslationForValue(minIdeal, value.MinRange, value.MaxRange);
            var width = GetTranslationForValue(maxIdeal, value.MinRange, value.MaxRange) - start;

            var rangeParams = (ViewGroup.MarginLayoutParams)IdealRangeView.LayoutParameters;
            rangeParams.Width = (int)width;
            rangeParams.LeftMargin = (int)start;
            IdealRangeView.LayoutParameters = rangeParams;

            var labelParams = (ViewGroup.MarginLayoutParams)IdealLabel.LayoutParameters;
            var labelWidth = labelParams.Width;
            // Centres the label over the band. With start 50, width 40 and a 30px label,
            // LeftMargin is 50 + 20 - 15 = 55.
            labelParams.LeftMargin = (int)start + (int)(width / 2f) - labelWidth / 2;
            IdealLabel.LayoutParameters = labelParams;
        }

        float GetTranslationForValue(float value, float minRange, float maxRange)
        {
            // minRange maps to the left margin and maxRange to Width minus the margin; values
            // outside the range land beyond those points. Width is 0 before layout, which makes
            // usableWidth negative.
            var usableWidth = GradientBackgroundView.Width - 2f * _gradientViewMargin;
            var range = maxRange - minRange;
            return (value - minRange) * usableWidth / range + _gradientViewMargin;
        }
    }
}
