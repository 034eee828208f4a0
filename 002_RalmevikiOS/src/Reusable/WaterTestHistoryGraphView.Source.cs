// What the water-test history cells bind on WaterTestHistoryGraphView.
using MvvmCross.Plugin.Color.Platforms.Ios;
using Ralmevik.Core.ViewModels.WaterTesting;

namespace Ralmevik.iOS.Reusable;

public partial class WaterTestHistoryGraphView
{
    /// <summary>
    /// The graph of one chemical's month (Core's WaterTestHistoryGraphViewModel): its ranges,
    /// labels, colours and readings, then a redraw.
    /// </summary>
    public WaterTestHistoryGraphViewModel Source
    {
        set
        {
            if (value == null) return;
            GraphLineColor = value.GraphLineColor.ToNativeColor();
            WaterTestTypeColor = value.WaterTestTypeColor.ToNativeColor();
            AxisLabelColor = value.AxisLabelColor.ToNativeColor();
            NoDataLabel = value.NoDataLabel;
            XLabels = value.XLabels;
            YLabels = value.YLabels;
            IdealYValueRange = value.IdealYValueRange;
            YValueRange = value.YValueRange;
            XValueRange = value.XValueRange;
            DayValueList = value.DayValueList ?? new System.Collections.Generic.List<Ralmevik.Core.Models.WaterTestValueModel>();
            SetNeedsDisplay();
        }
    }
}
