/*
 * Draws a water test history graph: a gradient-filled plot area with grid lines, two labels on
 * each axis, and one marker per DayValueList entry, joined by Bezier curves. Callers set the
 * colors, labels and X/Y ranges, then DayValueList, whose setter calls Invalidate to request a
 * redraw. Each OnDraw recomputes the layout from the current Width and Height, then draws the
 * grid, the labels and the data points in that order, so later layers paint over earlier ones.
 * Every constructor runs SetUp, which converts the dp sizes to pixels once.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Text;
using System;
using System.Collections.Generic;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools;
using Constants = Ralmevik.Core.Tools.Constants;
using Ralmevik.Droid.Tools;
using MvvmCross.Plugin.Color.Platforms.Android;

namespace Ralmevik.Droid.Views
{
    public class WaterTestHistoryGraphView : View
    {
        /// <summary>
        /// Default to black until set. GraphLineColor drives the curves and the grid (at 20%
        /// alpha); AxisLabelColor drives the labels, the no-data text and the marker rims.
        /// </summary>
        private Color _graphLineColor = Color.Black;
        private Color _waterTestTypeColor = Color.Black;
        private Color _axisLabelColor = Color.Black;

        /// <summary>
        /// VERTICAL_GRID_COUNT splits the plot height into 6 rows, drawn as 7 horizontal lines.
        /// HORIZONTAL_GRID_COUNT splits the plot width into 3 columns, drawn as 4 vertical strips.
        /// </summary>
        private const int VERTICAL_GRID_COUNT = 6;
        private const int HORIZONTAL_GRID_COUNT = 3;

        private const int TITLE_HEIGHT_DP = 10;
        private const int OUTER_POINT_RADIUS_DP = 8;
        private const int INNER_POINT_RADIUS_DP = 6;
        private const int IDEAL_LABEL_WIDTH_DP = 120;
        private const int IDEAL_BOX_WIDTH_DP = 14;

        /// <summary>
        /// These alpha fractions are scaled to 0–255 and truncated: 0.15 gives 38 and 0.64 gives
        /// 163.
        /// </summary>
        private const float GRADIENT_START_ALPHA = 0.15f;
        private const float GRADIENT_END_ALPHA = 0.64f;

        private float _titleHeight;
        private float _outerPointRadius;
        private float _innerPointRadius;
        private float _idealLabelWidth;
        private float _idealBoxWidth;
        /// <summary>
        /// These layout values are recomputed at the start of every OnDraw, so they follow size
        /// changes.
        /// </summary>
        private float _axisLength, _verticalGridLength, _horizontalGridLength, _horizontalGridBufferLength, _graphHeight, _graphWidth;

        /// <summary>
        /// Holds screen coordinates rebuilt on each draw, one per DayValueList entry and in the
        /// same order, so index i refers to the same entry in both lists.
        /// </summary>
        private List<PointF> _dataPoints;

        public Color GraphLineColor
        {
            get {return _graphLineColor;}
            set {_graphLineColor = value;}
        }

        public Color WaterTestTypeColor
        {
            get { return _waterTestTypeColor; }
            set { _waterTestTypeColor = value; }
        }

        public Color AxisLabelColor
        {
            get { return _axisLabelColor; }
            set { _axisLabelColor = value; }
        }

        private string _noDataLabel;
        public string NoDataLabel
        {
            get { return _noDataLabel; }
            set { _noDataLabel = value; }
        }

        /// <summary>
        /// Only index 0 (under the first grid strip) and index 1 (under the last) are read while
        /// drawing; fewer than two items throws ArgumentOutOfRangeException.
        /// </summary>
        private List<string> _xLabels;
        public List<string> XLabels
        {
            get { return _xLabels; }
            set { _xLabels = value; }
        }

        /// <summary>
        /// Index 0 is drawn at the top grid line and index 1 at the bottom one.
        /// </summary>
        private List<string> _yLabels;
        public List<string> YLabels
        {
            get { return _yLabels; }
            set { _yLabels = value; }
        }

        private List<float> _idealYValueRange;
        public List<float> IdealYValueRange
        {
            get { return _idealYValueRange; }
            set { _idealYValueRange = value; }
        }

        /// <summary>
        /// Index 0 maps to the bottom of the plot and index 1 to the top. Equal bounds cause a
        /// float division by zero, which gives infinite or NaN coordinates rather than an
        /// exception.
        /// </summary>
        private List<float> _yValueRange;
        public List<float> YValueRange
        {
            get { return _yValueRange; }
            set { _yValueRange = value; }
        }

        /// <summary>
        /// Index 0 maps to the first grid strip and index 1 to the last; values outside the range
        /// are not clamped and are drawn outside the plot.
        /// </summary>
        private List<float> _xValueRange;
        public List<float> XValueRange
        {
            get { return _xValueRange; }
            set { _xValueRange = value; }
        }

        private List<WaterTestValueModel> _dayValueList;
        public List<WaterTestValueModel> DayValueList
        {
            get { return _dayValueList; }
            // Only this setter invalidates, so set the other properties before it, or call
            // Invalidate after changing them.
            set
            {
                _dayValueList = value;
                // update UI
                Invalidate();
            }
        }

        public WaterTestHistoryGraphView(Context context) : base(context) { 
            SetUp();
        }

        /// <summary>
        /// The runtime uses this constructor when it wraps an existing Java object; it still needs
        /// SetUp so the pixel sizes are initialised.
        /// </summary>
        protected WaterTestHistoryGraphView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer): base(javaReference, transfer) {
            SetUp();
        }

        public WaterTestHistoryGraphView(Context context, IAttributeSet attrs) : base(context, attrs) {
            SetUp();
        }

        public WaterTestHistoryGraphView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) {
            SetUp();
        }

        // region init
        private void SetUp() {
            _dataPoints = new List<PointF>();

            _titleHeight = TITLE_HEIGHT_DP.ConvertToPx(Context, ComplexUnitType.Dip);
            _outerPointRadius = OUTER_POINT_RADIUS_DP.ConvertToPx(Context, ComplexUnitType.Dip);
            _innerPointRadius = INNER_POINT_RADIUS_DP.ConvertToPx(Context, ComplexUnitType.Dip);
            _idealLabelWidth = IDEAL_LABEL_WIDTH_DP.ConvertToPx(Context, ComplexUnitType.Dip);
            _idealBoxWidth = IDEAL_BOX_WIDTH_DP.ConvertToPx(Context, ComplexUnitType.Dip);
        }

        /// <summary>
        /// Example with Width 1000, Height 600 and _titleHeight 30: _axisLength is 100,
        /// _graphHeight is 600−100−30 = 470, the buffer is 900×0.1 = 90, _graphWidth is
        /// 1000−100−180 = 720, rows are about 78.3 high and columns are 240 wide.
        /// </summary>
        protected override void OnDraw(Canvas canvas) {
            base.OnDraw(canvas);

            // One tenth of the width serves as the width of the y-label column and as the height
            // of the x-label strip below the plot.
            _axisLength = Width * 0.1f;
            _graphHeight = Height - _axisLength - _titleHeight;
            _horizontalGridBufferLength = (Width - _axisLength) * 0.1f;
            _graphWidth = Width - _axisLength - (_horizontalGridBufferLength * 2);

            _verticalGridLength = _graphHeight / VERTICAL_GRID_COUNT;
            _horizontalGridLength = _graphWidth / HORIZONTAL_GRID_COUNT;

            DrawGridLine(canvas);
            DrawAxisLabels(canvas);
            DrawDataPoints(canvas);
        }

        private void DrawGridLine(Canvas canvas) {

            System.Drawing.Color gradientStart = Constants.Colors.GradientBlue;
            // Builds the two gradient stops from GradientBlue's RGB with different alphas; the
            // filled rect runs from the y-label column to the right edge, across both buffers.
            Color startColor = new Color((int)gradientStart.R, (int)gradientStart.G, (int)gradientStart.B, (int)(GRADIENT_START_ALPHA * 255));
            Color endColor = new Color((int)gradientStart.R, (int)gradientStart.G, (int)gradientStart.B, (int)(GRADIENT_END_ALPHA * 255));
            DrawHelper.DrawGradientRect(canvas, new RectF(_axisLength, _titleHeight, Width, _titleHeight + _graphHeight), new int[]{startColor, endColor},
                                        new float[]{0f, 1f}, true);

            float gridLineThickness = 1.ConvertToPx(Context, ComplexUnitType.Dip);
            // The grid uses GraphLineColor at alpha 51 (0.2×255).
            Color gridlineColor = new Color(GraphLineColor.R, GraphLineColor.G, GraphLineColor.B, (byte)(0.2f * 255));
            float yPos = _titleHeight;

            // vertical grid line
            for (int i = 0; i < VERTICAL_GRID_COUNT + 1; i++) {
                DrawHelper.DrawLine(canvas, new PointF(_axisLength, yPos), new PointF(Width, yPos), gridLineThickness, gridlineColor, true);
                yPos = yPos + _verticalGridLength;
            }

            // horizontal grid line
            float xPos = _axisLength + _horizontalGridBufferLength;

            for (int i = 0; i < HORIZONTAL_GRID_COUNT + 1; i++) {
                DrawHelper.DrawRectFill(canvas, new RectF(xPos, _titleHeight, xPos + gridLineThickness, _titleHeight + _graphHeight), gridlineColor);
                xPos = xPos + _horizontalGridLength;
            }
        }

        private void DrawAxisLabels(Canvas canvas) {
            // Each x label sits in a box one axis length tall directly below the plot. The first
            // is centred on the first strip; the second runs from half an axis length left of the
            // last strip to a full axis length right of it.
            DrawHelper.DrawLabel(Context, canvas, new RectF(_axisLength + _horizontalGridBufferLength - _axisLength / 2, _titleHeight + _graphHeight,
                                        _axisLength + _horizontalGridBufferLength + _axisLength / 2, _titleHeight + _graphHeight + _axisLength), XLabels[0], 12, 1f, AxisLabelColor, Layout.Alignment.AlignCenter);
            DrawHelper.DrawLabel(Context, canvas, new RectF(_axisLength + _horizontalGridBufferLength + _graphWidth - _axisLength / 2, _titleHeight + _graphHeight,
                                        _axisLength + _horizontalGridBufferLength + _graphWidth + _axisLength, _titleHeight + _graphHeight + _axisLength), XLabels[1], 12, 1f, AxisLabelColor, Layout.Alignment.AlignCenter);

            // The y labels fill the left column and are vertically centred on the top and bottom
            // grid lines.
            DrawHelper.DrawLabel(Context, canvas, new RectF(0, _titleHeight - _axisLength / 2, _axisLength,  _titleHeight + _axisLength / 2), YLabels[0], 12, 1f, AxisLabelColor, Layout.Alignment.AlignCenter);
            DrawHelper.DrawLabel(Context, canvas, new RectF(0, _titleHeight + _graphHeight - _axisLength / 2, _axisLength,  _titleHeight + _graphHeight + _axisLength / 2), YLabels[1], 12, 1f, AxisLabelColor, Layout.Alignment.AlignCenter);
        }

        private void DrawDataPoints(Canvas canvas) {
            // Clearing first stops points from an earlier draw from piling up.
            _dataPoints.Clear();

            // With no entries, only NoDataLabel is drawn over the plot area, and the curves and
            // markers are skipped.
            if (DayValueList.IsNullOrEmpty()) {
                DrawHelper.DrawLabel(Context, canvas, new RectF(_axisLength, _titleHeight, Width, _titleHeight + _graphHeight), NoDataLabel, 28, 1f, AxisLabelColor, Layout.Alignment.AlignCenter);
                return;
            }

            foreach (var day in DayValueList)
            {
                // Example with XValueRange [0,30] and XValue 15: 0.5×720+100+90 gives x = 550.
                // With YValueRange [0,10] and YValue 7.5: (1−0.75)×470+30 gives y = 147.5; y is
                // flipped so larger values sit higher.
                float x = (day.XValue - XValueRange[0]) / (XValueRange[1] - XValueRange[0]) * _graphWidth + _axisLength + _horizontalGridBufferLength;
                float y = (1 - (float)(day.YValue - YValueRange[0])/ (YValueRange[1] - YValueRange[0])) * _graphHeight + _titleHeight;
                _dataPoints.Add(new PointF(x, y));
            }

            // n points give n−1 segments, so a single point draws only its marker. The control
            // points blend the x values 60/40 and 40/60 but keep each end's y, so every curve
            // leaves and enters flat; for x from 100 to 200 the controls sit at 140 and 160.
            for (int i = 0; i < _dataPoints.Count - 1; i++)
            {
                var dataPoint = _dataPoints[i];
                var nextDataPoint = _dataPoints[i + 1];

                var x1 = dataPoint.X * 0.6f + nextDataPoint.X * 0.4f;
                var y1 = dataPoint.Y;
                var x2 = dataPoint.X * 0.4f + nextDataPoint.X * 0.6f;
                var y2 = nextDataPoint.Y;

                DrawHelper.DrawBezierPath(canvas, dataPoint, new PointF(x1, y1), new PointF(x2, y2), nextDataPoint, GraphLineColor, 1.ConvertToPx(Context, ComplexUnitType.Dip));

            }

            // Markers are drawn after the curves so they sit on top. Each is three nested shapes:
            // a rim 1dp wider than the outer radius in AxisLabelColor, a white ring, then a green
            // centre when IsIdeal or a scarlet one otherwise.
            for (int i = 0; i < _dataPoints.Count; i++)
            {
                float edgeRadius = _outerPointRadius + 1.ConvertToPx(Context, ComplexUnitType.Dip);
                RectF outerPointBounds = new RectF(_dataPoints[i].X - _outerPointRadius, _dataPoints[i].Y - _outerPointRadius, _dataPoints[i].X + _outerPointRadius, _dataPoints[i].Y + _outerPointRadius);
                RectF edgePointBounds = new RectF(_dataPoints[i].X - edgeRadius, _dataPoints[i].Y - edgeRadius, _dataPoints[i].X + edgeRadius, _dataPoints[i].Y + edgeRadius);
                RectF innerPointBounds = new RectF(_dataPoints[i].X - _innerPointRadius, _dataPoints[i].Y - _innerPointRadius, _dataPoints[i].X + _innerPointRadius, _dataPoints[i].Y + _innerPointRadius);

                // Entries that are not home tests get diamonds; home tests get ovals, which are
                // circles because the bounds are square.
                if (!DayValueList[i].IsHomeTest) {
                    DrawHelper.DrawDiamondFill(canvas, edgePointBounds, AxisLabelColor);
                    DrawHelper.DrawDiamondFill(canvas, outerPointBounds, Color.White);

                    if (DayValueList[i].IsIdeal) {
                        DrawHelper.DrawDiamondFill(canvas, innerPointBounds, Constants.Colors.IdealGreen.ToNativeColor());
                    } else {
                        DrawHelper.DrawDiamondFill(canvas, innerPointBounds, Constants.Colors.Scarlet.ToNativeColor());
                    }

                } else {
                    DrawHelper.DrawOvalFill(canvas, edgePointBounds, AxisLabelColor);
                    DrawHelper.DrawOvalFill(canvas, outerPointBounds, Color.White);
                    if (DayValueList[i].IsIdeal) {
                        DrawHelper.DrawOvalFill(canvas, innerPointBounds, Constants.Colors.IdealGreen.ToNativeColor());
                    } else {
                        DrawHelper.DrawOvalFill(canvas, innerPointBounds, Constants.Colors.Scarlet.ToNativeColor());
                    }
                }
            }
        }
    }
}
