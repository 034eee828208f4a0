// What the water-test screens and cells (summary, treatment plan, history, testers) use: the
// namespaces they import and take nothing from, and the types and members they name.

// Reusable/WaterTestHistoryGraphView.cs
namespace Ralmevik.iOS.Styles { }
namespace Ralmevik.Core.Helpers.Constants { }
namespace Ralmevik.Core.Helpers.Extensions { }
// Views/WaterTesting/AccuBlue/AccuBlueOnboardingViewController.cs
namespace Ralmevik.SAL.ClientFramework.Data.DTO { }
namespace Ralmevik.SAL.ClientFramework.Data.DTO.AccuBlue { }
namespace Ralmevik.SAL.ClientFramework.Data.Waterlink { }
namespace Ralmevik.iOS.Views.Octopus.Screens { }
// Views/WaterTesting/AccuBlue/VisibleProblemsWaterTestViewController.cs
namespace Ralmevik.iOS.Views.StoreLocator { }
namespace Ralmevik.SAL.ClientFramework.Data.WaterTesting { }

namespace Ralmevik.iOS.Interfaces
{
    /// <summary>
    /// A table cell that shows one chemical's range graph in a WaterTestSummaryView
    /// (WaterTestSummaryTableViewCell, TreatmentPlanDetailHeaderTableViewCell).
    /// </summary>
    public interface ISummaryGraphTableViewCell
    {
        Ralmevik.iOS.WaterTestSummaryView SummaryView { get; }
    }
}

namespace Ralmevik.iOS.Tools.Helpers
{
    /// <summary>
    /// Holds the popover manager the Waterlink progress screen imports statically
    /// (<c>using static ...PopoverPath</c>).
    /// </summary>
    public static class PopoverPath
    {
        /// <summary>The one manager of the popover shown over a screen.</summary>
        public class PopoverManager
        {
            public static PopoverManager Instance { get; } = new PopoverManager();

            private PopoverManager() { }

            /// <summary>
            /// Nothing in the app presents a popover through the manager, so there is none to
            /// dismiss.
            /// </summary>
            public void DismissPopover()
            {
            }
        }
    }
}

namespace Ralmevik.iOS
{
    using System.Collections.Generic;
    using Ralmevik.Core.Models;
    using Ralmevik.Core.Tools.Extensions;

    /// <summary>
    /// One coloured stretch of a chemical's scale as the water-test bars draw it
    /// (WaterTestSummaryView, HomeWaterTestSummaryView).
    /// </summary>
    public class WaterTestSummaryChemicalRange
    {
        public float MinValue { get; set; }
        public float MaxValue { get; set; }
        public System.Drawing.Color ColorCode { get; set; }
        public string Unit { get; set; }
    }

    /// <summary>
    /// The names the water-test bars read off Core's WaterTestSummaryChemicalModel, which keeps
    /// them as MinRange/MaxRange, MinIdealRange/MaxIdealRange and Abbreviation.
    /// </summary>
    public static class WaterTestSummaryChemicalModelBarExtensions
    {
        extension(WaterTestSummaryChemicalModel model)
        {
            public string AbbreviationName => model.Abbreviation ?? string.Empty;
            public float MinValue => model.MinRange;
            public float IdealRangeMin => model.MinIdealRange;
            public float IdealRangeMax => model.MaxIdealRange;

            /// <summary>
            /// The scale as one stretch from MinRange to MaxRange in the chemical's colour; the
            /// ideal band is drawn over it on its own.
            /// </summary>
            public List<WaterTestSummaryChemicalRange> WaterTestSummaryChemicalRanges => new List<WaterTestSummaryChemicalRange>
            {
                new WaterTestSummaryChemicalRange
                {
                    MinValue = model.MinRange,
                    MaxValue = model.MaxRange,
                    ColorCode = model.ChemicalColor,
                    Unit = model.WaterTestType.ToUnit(),
                },
            };
        }
    }

    /// <summary>Texts of the home screen's water-test bar (HomeWaterTestSummaryView).</summary>
    public static class AppConstants
    {
        /// <summary>Shown for a chemical that was not tested.</summary>
        public static string waterChemicalEmptyText => Ralmevik.Core.Tools.Strings.Not_Entered;
        /// <summary>Put before the chemical's unit.</summary>
        public const string waterChemicalUnitText = "Unit:";
    }
}

namespace Ralmevik.iOS
{
    using UIKit;

    /// <summary>
    /// The named colours (hex codes) the water-test cells draw with, and the hex reader they use.
    /// </summary>
    public static class ColorUtil
    {
        public const string Aqua = "#00FFFF";
        public const string Concrete = "#F2F2F2";
        public const string Graphite = "#383428";
        public const string Monarch = "#8B0723";
        public const string SilverChalice = "#ACACAC";

        public static UIColor HexToColor(string hex) => Ralmevik.iOS.Tools.ColorFormatter.HexToColor(hex);
    }

    /// <summary>The default colours (hex codes) of the water-test input row.</summary>
    public static class ColorDefaults
    {
        /// <summary>The grey of a test's note.</summary>
        public const string RolledStone = "#747D83";
        /// <summary>The strip's colour when a test's colour cannot be shown.</summary>
        public const string Risk4 = "#ACACAC";
    }

    /// <summary>UIColor.FromHex, as the water-test input row calls it.</summary>
    public static class UIColorHexExtensions
    {
        extension(UIColor)
        {
            public static UIColor FromHex(string hex) => Ralmevik.iOS.Tools.ColorFormatter.HexToColor(hex);
        }
    }

    /// <summary>
    /// A water test's colour (Core keeps it as a System.Drawing.Color) as the background colour of
    /// a row's strip or icon.
    /// </summary>
    public class BackgroundCodeRiskColorValueConverter : MvvmCross.Converters.MvxValueConverter<System.Drawing.Color, UIColor>
    {
        protected override UIColor Convert(System.Drawing.Color value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => UIColor.FromRGBA(value.R, value.G, value.B, value.A);
    }
}

namespace Ralmevik.iOS.Views
{
    /// <summary>The section header a list shows while its rows load (SolveVisibleProblemsViewController).</summary>
    [Foundation.Register(nameof(LoadingSectionHeader))]
    public class LoadingSectionHeader : UIKit.UITableViewHeaderFooterView
    {
        public LoadingSectionHeader() { }
        public LoadingSectionHeader(System.IntPtr handle) : base(handle) { }
    }
}

namespace Ralmevik.iOS
{
    /// <summary>Text keys the water-test cells look up in Core's string resources.</summary>
    public static class TranslateExtensions
    {
        /// <summary>The resource text of the key, or the key itself when there is none.</summary>
        public static string Translate(this string key)
            => Ralmevik.Core.Tools.Strings.ResourceManager.GetString(key, Ralmevik.Core.Tools.Strings.Culture) ?? key;
    }
}
