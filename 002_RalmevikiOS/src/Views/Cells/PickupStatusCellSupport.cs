using System;
using System.Globalization;
using Foundation;
using MvvmCross.Converters;
using MvvmCross.Platforms.Ios.Binding.Views;
using MvvmCross.Plugin.Color.Platforms.Ios;
using UIKit;

// What the pickup status card and its product rows name:
// their image keys, converters, style colours and the inner list's set-up.
namespace Ralmevik.Core.Managers.Config
{
    public static partial class ConfigKeys
    {
        public const string CollapseArrow = "CollapseArrow";
        public const string ExpandSectionArrow = "ExpandSectionArrow";
        public const string CallStore = "CallStore";
        public const string CallStoreDisabled = "CallStoreDisabled";
    }
}

namespace Ralmevik.Core.Managers.Converter
{
    public static partial class LTSConverterManager
    {
        /// <summary>The opposite of a flag.</summary>
        public static readonly IMvxValueConverter NotConverter = new NotValueConverter();

        /// <summary>
        /// A colour, or a "#RRGGBB" text, as itself; any other set value (text, true) as the colour
        /// given as parameter; no value or false as clear.
        /// </summary>
        public static readonly IMvxValueConverter ColorByKeyConverter = new ColorByKeyValueConverter();

        /// <summary>The call store image, greyed while the order is not ready for pickup.</summary>
        public static readonly IMvxValueConverter ReadyForPickupCallStoreImageConverter = new ReadyForPickupCallStoreImageValueConverter();

        private class NotValueConverter : MvxValueConverter<bool, bool>
        {
            protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture) => !value;
        }

        private class ColorByKeyValueConverter : MvxValueConverter
        {
            public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (value is System.Drawing.Color color)
                    return color.ToNativeColor();
                if (value is string text && text.StartsWith("#") && int.TryParse(text.Substring(1), NumberStyles.HexNumber, culture, out var rgb))
                    return System.Drawing.Color.FromArgb(255, System.Drawing.Color.FromArgb(rgb)).ToNativeColor();
                if (value == null || value is false || (value is string empty && empty.Length == 0))
                    return UIColor.Clear;
                return parameter is System.Drawing.Color key ? key.ToNativeColor() : UIColor.Clear;
            }
        }

        private class ReadyForPickupCallStoreImageValueConverter : MvxValueConverter<bool, UIImage>
        {
            protected override UIImage Convert(bool value, Type targetType, object parameter, CultureInfo culture)
                => Ralmevik.Resources.iOS.Managers.ImageAssetsManager.GetImageAsset(value ? Config.ConfigKeys.CallStore : Config.ConfigKeys.CallStoreDisabled);
        }
    }
}

namespace Ralmevik.Core.Managers.Style
{
    public static partial class LTSStyleManager
    {
        public static System.Drawing.Color TextSecondary => Ralmevik.Core.Tools.Constants.Colors.DarkGrey;
        public static System.Drawing.Color BorderSecondary => Ralmevik.Core.Tools.Constants.Colors.LightGrayBorderColor;
    }
}

namespace Ralmevik.iOS.Views.Cells
{
    public static partial class StyleColorManager
    {
        public static UIColor TextPrimary => UIColor.Black;
        public static UIColor TextTertiary => UIColor.FromRGB(155, 155, 155);
        public static UIColor Primary => UIColor.FromRGB(0, 83, 159);
        public static UIColor Secondary => UIColor.FromRGB(0, 174, 231);
    }

    /// <summary>The card cells' shadow and inner lists.</summary>
    public static class PickupStatusCellExtensions
    {
        /// <summary>The stronger card shadow.</summary>
        public static void AddShadow(this UIView view) => view.AddShadow(true);

        /// <summary>
        /// Gives the table a source of <typeparamref name="TCell"/> rows from the layout named <paramref name="key"/>
        /// for items of <typeparamref name="TItem"/>, and keeps <paramref name="height"/> at the
        /// rows' full height each time they change.
        /// </summary>
        public static void InitiateTableViewContainerFromXib<TCell, TItem>(this UITableView tableView, NSString key, NSLayoutConstraint height)
            where TCell : UITableViewCell
        {
            tableView.Source = new HeightTrackingTableViewSource(tableView, key, height);
        }

        private class HeightTrackingTableViewSource : MvxSimpleTableViewSource
        {
            private readonly UITableView _tableView;
            private readonly NSLayoutConstraint _height;

            public HeightTrackingTableViewSource(UITableView tableView, string key, NSLayoutConstraint height)
                : base(tableView, key, key)
            {
                _tableView = tableView;
                _height = height;
            }

            public override void ReloadTableData()
            {
                base.ReloadTableData();
                _tableView.LayoutIfNeeded();
                if (_height != null)
                    _height.Constant = _tableView.ContentSize.Height;
            }
        }
    }
}
