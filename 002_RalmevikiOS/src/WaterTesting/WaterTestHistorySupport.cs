// The types the water-test history screen and its cells name.

namespace Ralmevik.iOS.CustomControls
{
    using System;
    using System.Globalization;

    /// <summary>A converter that shows a date as text (WaterTestHistoryDateDropdownCollectionViewCell).</summary>
    public interface IDateValueConverter : MvvmCross.Converters.IMvxValueConverter
    {
    }

    /// <summary>Shows a date in the format given as the binding's parameter, and reads it back.</summary>
    public class DateValueConverter : MvvmCross.Converters.MvxValueConverter<DateTime, string>, IDateValueConverter
    {
        protected override string Convert(DateTime value, Type targetType, object parameter, CultureInfo culture)
            => value.ToString(parameter as string ?? "d", culture);

        protected override DateTime ConvertBack(string value, Type targetType, object parameter, CultureInfo culture)
            => DateTime.ParseExact(value, parameter as string ?? "d", culture);
    }
}

namespace Ralmevik.iOS.Styles
{
    using UIKit;

    /// <summary>The fonts the water-test history graph draws with.</summary>
    public static class AppFonts
    {
        public static UIFont SpaceGroteskMedium(float size) => UIFont.FromName("SpaceGrotesk-Medium", size) ?? UIFont.SystemFontOfSize(size);
    }

    /// <summary>The named colours the water-test history graph draws with.</summary>
    public static class AppColors
    {
        public static readonly UIColor Charcoal = Ralmevik.iOS.ColorUtil.HexToColor("#36454F");
        public static readonly UIColor Salt = Ralmevik.iOS.ColorUtil.HexToColor("#D9DCD6");
        public static readonly UIColor StrataSalt = Ralmevik.iOS.ColorUtil.HexToColor("#C9CFC8");
        public static readonly UIColor AquaSalt = Ralmevik.iOS.ColorUtil.HexToColor("#BFE3E1");
        public static readonly UIColor RevitalizeFilterColor = Ralmevik.iOS.ColorUtil.HexToColor("#6D9BC3");
        public static readonly UIColor SpaceCadet = Ralmevik.iOS.ColorUtil.HexToColor("#1D2951");
        public static readonly UIColor Stone = Ralmevik.iOS.ColorUtil.HexToColor("#7F7F7F");
        public static readonly UIColor AthensGray = Ralmevik.iOS.ColorUtil.HexToColor("#EBEDF0");
    }

    /// <summary>Text keys of the graph's two series: the test-strip readings and the hand-entered ones.</summary>
    public static class AppTextResources
    {
        public const string TEST_STRIP_ASSESSMENT_TEXT = "Test_Strip_Assessment";
        public const string Manual_Chemicals = "Manual_Chemicals";
    }

    /// <summary>Whether a reading lies in the chemical's ideal range.</summary>
    public enum AssessmentEnum
    {
        Ideal,
        NotIdeal,
    }

    /// <summary>
    /// The names the history graph reads off Core's WaterTestValueModel: the assessment of the
    /// reading, its local date, and its value in the test-strip (home) or the hand-entered (store)
    /// series, empty in the other.
    /// </summary>
    public static class WaterTestHistoryGraphExtensions
    {
        extension(Ralmevik.Core.Models.WaterTestValueModel model)
        {
            public AssessmentEnum AssessmentEnum => model.IsIdeal ? AssessmentEnum.Ideal : AssessmentEnum.NotIdeal;
            public System.DateTime LocalDate => model.TestValue.LocalTime;
            public float? AssessmentCalculation => model.IsHomeTest ? model.YValue : null;
            public float? TabletCalculation => model.IsHomeTest ? null : model.YValue;
        }

        public static string StringValue(this AssessmentEnum assessment)
            => assessment == AssessmentEnum.Ideal ? "Ideal" : Ralmevik.Core.Tools.Strings.Not_Ideal;

        public static string CreatedDate(this System.DateTime date, string format) => date.ToString(format);

        /// <summary>A number as the graph plots it (at most two decimals), or empty when there is none.</summary>
        public static string HistoryRange(this string value)
            => float.TryParse(value, out var number) ? number.ToString("0.##") : string.Empty;

        public static string getLocalizedString(this string key) => key.Translate();
    }
}

namespace Ralmevik.iOS.Views.Cells
{
    using MvvmCross.Platforms.Ios.Binding;
    using UIKit;

    /// <summary>BindTapGesture, as the water-test history cells name the tap binding (BindTap).</summary>
    public static class TapGestureBindingExtensions
    {
        public static string BindTapGesture(this UIView view) => view.BindTap();
    }
}

namespace Ralmevik.iOS.Resources
{
    using MvvmCross.Plugin.Color.Platforms.Ios;

    /// <summary>Text keys of buttons (translated through Core's string resources).</summary>
    public static class ButtonStringResource
    {
        public const string ViewTreatmentPlansButton = "ViewTreatmentPlans";
    }

    /// <summary>The app's named colours as UIKit colours.</summary>
    public static class ColorResources
    {
        public static UIKit.UIColor Primary => Ralmevik.Core.Tools.Constants.Colors.PeacockBlue.ToNativeColor();
    }
}

namespace Ralmevik.iOS.Views
{
    /// <summary>The section header over a water test's rows (TreatmentPlanListViewController).</summary>
    [Foundation.Register(nameof(WaterTestSectionHeader))]
    public class WaterTestSectionHeader : UIKit.UITableViewHeaderFooterView
    {
        public WaterTestSectionHeader() { }
        public WaterTestSectionHeader(System.IntPtr handle) : base(handle) { }
    }

    /// <summary>The section header that tells of invalid readings (TreatmentPlanListViewController).</summary>
    [Foundation.Register(nameof(ValidationSectionHeader))]
    public class ValidationSectionHeader : UIKit.UITableViewHeaderFooterView
    {
        public ValidationSectionHeader() { }
        public ValidationSectionHeader(System.IntPtr handle) : base(handle) { }
    }
}

namespace Ralmevik.iOS.Tools.Helpers
{
    /// <summary>The nib a cell mapping makes its cells from.</summary>
    public static class CellMappingNibExtensions
    {
        public static UIKit.UINib GetNib(this ICellMapping mapping) => mapping.Nib;

        /// <summary>The nib's top-level object at the index, loaded from the nib.</summary>
        public static T GetItem<T>(this UIKit.UINib nib, int index) where T : class
            => nib.Instantiate(null, null) is { } items && index < items.Length ? items[index] as T : null;
    }
}
