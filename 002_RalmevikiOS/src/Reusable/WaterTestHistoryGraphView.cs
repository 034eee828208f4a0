/*
 * Draws a water test history chart with Core Graphics. Callers fill the write-only properties;
 * LayoutSubviews records the frame size, and Draw then paints the grid, the title and date labels,
 * and the data points, in that order. DrawAxisLabels and DrawDataPoints both recompute
 * _outerPointRadius and _axisLength from the frame width. The grid, drawn first, therefore uses
 * the values left by the previous draw (5 and 7 on the first). _yValueRange must hold a lower and
 * an upper bound, and _idealYValueRange must hold pairs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CoreGraphics;
using Foundation;
using Ralmevik.iOS.Styles;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.Core.Models;
using Ralmevik.Core.Helpers.Constants;
using UIKit;
using Ralmevik.iOS.Helpers;
using Ralmevik.Core.Helpers.Extensions;
using Ralmevik.iOS.Tools;
using Ralmevik.iOS.Entities;
using MvvmCross.Platforms.Ios.Binding.Views;

namespace Ralmevik.iOS.Reusable;

[System.ComponentModel.DesignTimeVisible(true)]
[Register(nameof(WaterTestHistoryGraphView))]
public partial class WaterTestHistoryGraphView : MvxView
{
    private const int VERTICAL_GRID_COUNT = 6;
    /// <summary>
    /// Number of bands the y range is split into; the horizontal grid loop makes one pass more than
    /// this.
    /// </summary>
    private const int HORIZONTAL_GRID_COUNT = 3;
    private const float GRADIENT_START_ALPHA = 0.15f;
    private const float GRADIENT_END_ALPHA = 0.64f;
    private NFloat _titleHeight = 10;
    /// <summary>
    /// Starts at 5 and is overwritten from the frame width during drawing; the grid uses it as axis
    /// thickness and left offset.
    /// </summary>
    private NFloat _outerPointRadius = 5;
    private NFloat _innerPointRadius = 3;
    private NFloat _axisLength = 7;
    private NFloat _verticalGridLength;
    private NFloat _horizontalGridLength;
    private NFloat _horizontalGridBufferLength;
    private NFloat _graphHeight;
    private NFloat _graphWidth;

    private UIFont _labelFont = AppFonts.SpaceGroteskMedium(10);
    private UIFont _titleFont = AppFonts.SpaceGroteskMedium(12);
    private UIFont _boldLabelFont = AppFonts.SpaceGroteskMedium(10);

    private UIColor _graphLineColor = AppColors.Charcoal;
    private UIColor _waterTestTypeColor = AppColors.Salt;
    private UIColor _axisLabelColor;
    private string _noDataLabel;

    private List<string> _xLabels = new List<string>();
    private List<string> _yLabels = new List<string>();
    private List<float> _idealYValueRange = new List<float>();
    private List<float> _yValueRange = new List<float>();
    private List<float> _xValueRange = new List<float>();
    private List<WaterTestValueModel> _dayValueList = new List<WaterTestValueModel>();

    private string _poolNameTitle;
    private string _monthRange;
    private const string _staticTitle = "WATER TEST HISTORY";

    private  UIColor PoolIdTextColor = AppColors.SpaceCadet;
    private UIColor HomeTitleTextColor = AppColors.Stone;

    #region  Properties

    public UIColor GraphLineColor { set => _graphLineColor = value; }
    public UIColor WaterTestTypeColor { set => _waterTestTypeColor = value; }
    public UIColor AxisLabelColor { set => _axisLabelColor = value; }
    public string NoDataLabel  { set => _noDataLabel = value; }
    public List<string> XLabels { set => _xLabels = value; }
    public List<string> YLabels{ set => _yLabels = value; }
    public List<float> IdealYValueRange  { set => _idealYValueRange = value; }
    /// <summary>
    /// Only the first two entries are read: index 0 as the lower bound and index 1 as the upper.
    /// </summary>
    public List<float> YValueRange  { set => _yValueRange = value; }
    public List<float> XValueRange  { set => _xValueRange = value; }
    /// <summary>
    /// Stores the caller's list itself, which DrawDataPoints reverses in place and then reverses
    /// back while drawing.
    /// </summary>
    public List<WaterTestValueModel> DayValueList  { set => _dayValueList = value; }
    public string PoolNameTitle  { set => _poolNameTitle = value; }
    public string MonthRange  { set => _monthRange = value; }

    #endregion

    #region Constructors

    /// <summary>
    /// Only the native-handle constructor exists, so the view is created from the native side, as
    /// by a designer file.
    /// </summary>
    public WaterTestHistoryGraphView(IntPtr handle) : base(handle)
    {
    }

    #endregion

    #region LayoutSubviews

    /// <summary>
    /// Records the frame size on each layout so Draw works with the current bounds, and resets the
    /// background to clear.
    /// </summary>
    public override void LayoutSubviews()
    {
        BackgroundColor = UIColor.Clear;
        _graphHeight = Frame.Height;
        _graphWidth = Frame.Width;

        base.LayoutSubviews();
    }

    #endregion

    #region Draw

    public override void Draw(CGRect rect)
    {
        base.Draw(rect);

        CGContext context = UIGraphics.GetCurrentContext();

        DrawGridLine(context);

        DrawAxisLabels(context);

        DrawDataPoints(context);
    }
    #endregion

    #region ------------> Draw Grid Line

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void DrawGridLine(CGContext context)
    {
        context.SetFillColor(_graphLineColor.CGColor);

        context.FillRect(new CGRect(_axisLength, _titleHeight, _outerPointRadius, _graphHeight));

        context.FillRect(new CGRect(_axisLength, _graphHeight, _graphWidth, _outerPointRadius));

        float yValueTemp = _yValueRange[0];

        // Simplifies to (height − axis length − point radius) / 3; with height 200, 7 and 5 it is
        // about 62.67.
        _horizontalGridLength = (_graphHeight + _titleHeight - (_titleHeight + _axisLength) - _outerPointRadius) / (HORIZONTAL_GRID_COUNT);

        int ycounter = 1;
        for (int i = HORIZONTAL_GRID_COUNT + 1; i > 0; i--, ycounter++)
        {
            // Each pass adds a third of the range, so the four passes see the lower bound plus
            // one, two, three and four thirds of it.
            yValueTemp += (_yValueRange[1] - _yValueRange[0]) / HORIZONTAL_GRID_COUNT;
            // With range [0, 9], height 200 and band 62.67, values 3 and 6 land at about 158.2 and
            // 179.1, while 9 lands at 200 and is not drawn.
            _horizontalGridBufferLength = (_graphHeight - _horizontalGridLength) + ((_horizontalGridLength) * (NFloat)yValueTemp / _yValueRange[1]);

            // The fourth pass only sets the buffer just above the bottom axis and draws nothing.
            if (i == 1)
            {
                _horizontalGridBufferLength = _graphHeight - _innerPointRadius;
                continue;
            }

            // Only lines strictly between the title band and the bottom axis are drawn. An upper
            // bound of zero gives infinite or NaN positions, which fail this test.
            if (_horizontalGridBufferLength < _graphHeight && (_horizontalGridBufferLength > _titleHeight ) )
            {
                context.FillRect(new CGRect(_axisLength, _horizontalGridBufferLength, _graphWidth, _innerPointRadius));
            }
        }


        for (int i = 1, count = _xValueRange.Count, j = 1; i <= count; i++, j++)
        {
            _verticalGridLength = (float)(_graphWidth - _axisLength - _outerPointRadius) / 10;
            // With width 300, axis length 7 and radius 5, the tenth is 28.8, so j = 1 and x value
            // 2 give 5 + 5 + 57.6 = 67.6.
            NFloat temp = _outerPointRadius + (_outerPointRadius * j) + (_verticalGridLength * _xValueRange[i - 1]);
        
            context.FillRect(new CGRect(temp, _titleHeight, _innerPointRadius, _graphHeight));
        }
    }

    #endregion

    #region ------------> Draw Axis Labels

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void DrawAxisLabels(CGContext context)
    {
        // With a 300-point frame these give 272 × 0.074 ≈ 20.1 and 272 × 0.11 ≈ 29.9.
        _outerPointRadius = ( Frame.Width - 28 ) * 0.074f;
        _axisLength = (Frame.Width - 28) * 0.11f;

        var stringAttributesTitle = new UIStringAttributes
        {
            ForegroundColor = HomeTitleTextColor,
            Font = _titleFont
        };

        var stringAttributesMonths = new UIStringAttributes
        {
            ForegroundColor = PoolIdTextColor,
            Font = _boldLabelFont
        };

        var stringAttributesNoData = new UIStringAttributes
        {
            ForegroundColor = HomeTitleTextColor,
            Font = AppFonts.SpaceGroteskMedium(40)
        };

        if (_poolNameTitle != null)
        {
            new NSString(_poolNameTitle).DrawString(new CGRect(_outerPointRadius, 0, Frame.Width - 70, _labelFont.LineHeight), stringAttributesMonths);
        }

        if (_monthRange != null)
        {
            new NSString(_monthRange).DrawString(new CGRect(_outerPointRadius, _labelFont.LineHeight, Frame.Width - 70, _titleHeight), stringAttributesMonths);
        }


        // With no entries, only the no-data text is drawn, in a 40-point font.
        if (_dayValueList.Count > 0)
        {
            // Makes seven passes, with j from 6 down to 0; each draws the title at the same place,
            // and j picks which date and count labels are drawn.
            for (int i = 0, j = 6; j >= 0; i++, j--)
            {
                var nsString = new NSString(_staticTitle);
                nsString.DrawString(new CGRect(_axisLength, 0, Frame.Width - 28, _titleHeight), stringAttributesTitle);

                // Label row just below the graph: with height 200, title band 10 and line height
                // 12 it is 198.
                float height = (float)(_graphHeight - _titleHeight + _labelFont.LineHeight / 1.5);

                if (_monthRange != null)
                {
                    new NSString(_dayValueList[0].AssessmentEnum.StringValue()).DrawString(new CGRect(14, _titleHeight, Frame.Width - 28, _titleHeight), stringAttributesMonths);
                }

                // Every pass but the last draws the count, centred by subtracting its measured
                // width from the frame width and halving the result.
                if (j != 0)
                {
                    // The test count sits centred between the two dates.
                    var count = new NSString(_dayValueList.Count.ToString());
                    var countWidth = count.GetSizeUsingAttributes(stringAttributesMonths).Width;
                    count.DrawString(new CGRect((Frame.Width - countWidth) / 2, height, countWidth, 20), stringAttributesMonths);
                }
                else
                {
                    // The last pass turns the background white; LayoutSubviews sets it back to
                    // clear at the next layout.
                    BackgroundColor = UIColor.White;
                }
                    
                // Of the seven passes, j = 3 and j = 0 draw the first entry's date and the other
                // five draw the last entry's.
                if (j == 0 || j == 3)
                {
                    // The list runs oldest first (Core orders it by time), as the points do from
                    // the left: the first entry's date starts the axis at the left.
                    string beginDay = _dayValueList[0].LocalDate.CreatedDate("dd/MM/yyyy");
                    new NSString(beginDay).DrawString(new CGRect(14, height, Frame.Width - 28, _titleHeight), stringAttributesMonths);
                }
                else
                {
                    // The last entry's date ends the axis, right-aligned at the same 14-point inset.
                    var endDay = new NSString(_dayValueList[_dayValueList.Count - 1].LocalDate.CreatedDate("dd/MM/yyyy"));
                    var endWidth = endDay.GetSizeUsingAttributes(stringAttributesMonths).Width;
                    endDay.DrawString(new CGRect(Frame.Width - 14 - endWidth, height, endWidth, _titleHeight), stringAttributesMonths);
                }
            }
        }
        else
        {
            var nsString = new NSString(_noDataLabel);
            nsString.DrawString(new CGRect(_axisLength, _titleHeight, _graphWidth, _graphHeight / 2), stringAttributesNoData);
        }
    }

    #endregion

    #region ------------> Draw Data Points

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void DrawDataPoints(CGContext context)
    {
        // A 300-point frame gives 271 × 0.08 = 21.68 and about 29.9.
        _outerPointRadius = (Frame.Width - 29) * 0.08f;
        _axisLength = ( Frame.Width - 28 ) * 0.11f;

        var HistoryRangeValues = new List<float>();
        var HistoryDoubleRangeValues= new List<float>();

        // Keeps each ideal value twice at the same index. HistoryRangeValues gets its HistoryRange
        // text parsed, with empty text counting as 0; any other text must parse or float.Parse
        // throws. HistoryDoubleRangeValues gets the raw value.
        for (int i = 0, count = _idealYValueRange.Count; i < count; i++)
        {
            var value = $"{_idealYValueRange[i]}".HistoryRange();
            value = value != string.Empty ? value : "0";
            HistoryRangeValues.Add(float.Parse(value));
            HistoryDoubleRangeValues.Add(_idealYValueRange[i]);
        }

        var waterTestType = new List<string>();

        // Reversed here and restored at the end. With the list reversed, index j − 1 = Count − 1
        // in the loop below is the original first entry, so k = 1, the leftmost slot, gets it.
        _dayValueList.Reverse();

        waterTestType.Add(AppTextResources.TEST_STRIP_ASSESSMENT_TEXT.getLocalizedString());
        waterTestType.Add(AppTextResources.Manual_Chemicals.getLocalizedString());

        for (int i = 0; i < waterTestType.Count; i++)
        {
            // These four colours end the outer loop before either series is plotted, so no points
            // are drawn.
            if (_waterTestTypeColor == AppColors.Salt || 
                _waterTestTypeColor == AppColors.StrataSalt || _waterTestTypeColor == AppColors.AquaSalt
                || _waterTestTypeColor == AppColors.RevitalizeFilterColor)
            {
                break;
            }

            // Gives one slot per entry plus one: width 300 with 5 entries gives 50.
            var si = _graphWidth / (_dayValueList.Count + 1);

            var xml = _yValueRange[1];
            var lh = _yValueRange[0];

            for (int j = _dayValueList.Count, k = 1; j > 0; j--, k++)
            {
                // The strip series plots AssessmentCalculation and the manual series plots
                // TabletCalculation, both through HistoryRange.
                var jValue = waterTestType[i] == AppTextResources.TEST_STRIP_ASSESSMENT_TEXT.getLocalizedString()
                     ? $"{_dayValueList[j - 1].AssessmentCalculation}".HistoryRange() :
                     $"{_dayValueList[j - 1].TabletCalculation}".HistoryRange();

                float.TryParse(jValue, out var val);

                float x = (float)(_outerPointRadius * 1.5) + (float)(si * k);
                // Scales from 0 to 1: above the upper bound the scale is upper / val, below the
                // lower bound it is 0, and otherwise it is val / upper. With bounds 3 and 9, a
                // value of 12 gives 0.75, 2 gives 0 and 6 gives about 0.667.
                var multiplier = val > xml  ? (xml / val) : lh > val ?
                    0 : val / xml;

                // An empty value plots no dot but still gets the ideal-range marks below.
                if ( jValue != string.Empty )
                {
                    // Height 200, title 10, radius 21.68 and scale 0.667 put the dot at about 200
                    // − 168.32 × 0.667 ≈ 87.8.
                    NFloat height = _graphHeight - (((_graphHeight - _titleHeight - _outerPointRadius) * multiplier)) ;

                    CGRect officeLaboratoryItemTitleRect = new CGRect(x, height , _graphWidth, _titleHeight);
                    UIFont officeLaboratoryItemFont = _labelFont;
                    UIStringAttributes officeLaboratoryItemStrAttr = new UIStringAttributes()
                    {
                        ForegroundColor = AppColors.SpaceCadet,
                        Font = officeLaboratoryItemFont
                    };

                    // Dots are drawn only when there are six entries or fewer.
                    if ( _dayValueList.Count <= 6 )
                        new NSString( "●" ).DrawString( officeLaboratoryItemTitleRect,
                            officeLaboratoryItemStrAttr );
                }

                // The two series swap which list gives the numerator and which gives the pair's
                // denominator.
                var modelValue = waterTestType[i] == AppTextResources.TEST_STRIP_ASSESSMENT_TEXT.getLocalizedString()
                    ? HistoryRangeValues
                    : HistoryDoubleRangeValues;

                var doubleModelValue = waterTestType[i] == AppTextResources.TEST_STRIP_ASSESSMENT_TEXT.getLocalizedString()
                    ? HistoryDoubleRangeValues
                    : HistoryRangeValues;

                // Reads the ideal values in pairs (l, l + 1), so the list is expected to have an
                // even count.
                for (int l = 0, count = modelValue.Count; l < count; l += 2)
                {
                    CGRect officeLaboratoryItemTitleRect = new CGRect(x, _graphHeight - (((_graphHeight - _titleHeight - _outerPointRadius) * ( modelValue[l] != 0 ? (doubleModelValue[l] / modelValue[l + 1]) : 0 )) ) , _graphWidth, _titleHeight);
                    UIFont officeLaboratoryItemFont = _labelFont;
                    UIStringAttributes officeLaboratoryItemStrAttr = new UIStringAttributes()
                    {
                        ForegroundColor = AppColors.AthensGray,
                        Font = officeLaboratoryItemFont
                    };

                    // A pair is skipped when both lists are zero at l or the pair's second value
                    // in modelValue is zero; the rectangle above is built either way.
                    if (( modelValue[l] == 0 && doubleModelValue[l] == 0 ) || 
                        modelValue[l + 1] == 0 ) continue;

                    if (_dayValueList.Count <= 6 )
                        new NSString("-").DrawString( officeLaboratoryItemTitleRect, officeLaboratoryItemStrAttr );
                }
            }
        }

        _dayValueList.Reverse();
    }

    #endregion
}
