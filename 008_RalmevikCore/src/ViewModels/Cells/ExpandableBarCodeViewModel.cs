/*
 * Backs an expandable barcode cell whose expand and collapse handling comes from
 * CollapseAndExpandViewModel. It stores the barcode in grouped form and builds the disclosure
 * label from that stored value. Text sizes and styles are picked by whether the device is a
 * tablet.
 */
using System;
using System.Linq;
using System.Drawing;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Dialog;

namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class ExpandableBarCodeViewModel : CollapseAndExpandViewModel
    {
        private string _barcodeValue;
        public string _redeemBarcodeInfoText = Strings.RedeemInStoreBarCode;
        readonly Lazy<RewardInfoDialogViewModel> _infoDialogViewModelLazy;
        readonly IMvxNavigationService _navigationService;
        readonly IAnalyticsService _analyticsService;
        private IMvxAsyncCommand _infoCommand;
        private string _expirationInformation;

        /// <summary>
        /// Forwards only the expansion state, the view-state command and the colour to the base.
        /// Barcode, expiry and info text are set afterwards through properties.
        /// </summary>
        public ExpandableBarCodeViewModel(bool expanded, IMvxAsyncCommand<BaseCellViewModel> setViewStateTask, Color backgroundColor)
            : base(expanded, setViewStateTask, backgroundColor)
        {
        }

        /// <summary>
        /// The barcode digits in groups of four, as printed on the card.
        /// </summary>
        private static string GetFormattedBarCode(string value)
            => value == null ? null : string.Join(" ", Enumerable.Range(0, (value.Length + 3) / 4).Select(i => value.Substring(i * 4, Math.Min(4, value.Length - i * 4))));

        public string BarcodeValue
        {
            get => _barcodeValue;
            set
            {
                // Stores the grouped form, so the getter never returns the raw digits. For
                // example, "123456789" becomes "1234 5678 9", an empty string stays empty, and
                // null stays null.
                _barcodeValue = GetFormattedBarCode(value);
                RaisePropertyChanged(() => BarcodeValue);
            }
        }

        /// <summary>
        /// Reads the stored grouped value. Setting BarcodeValue notifies only BarcodeValue, so
        /// bindings to this label are not told of the change.
        /// </summary>
        public string ViewBarCodeText => $"{Strings.ViewBarcodeDisclosureText} ({_barcodeValue})";

        public string RedeemBarcodeInfoText
        {
            get => _redeemBarcodeInfoText;
            set
            {
                _redeemBarcodeInfoText = value;
                RaisePropertyChanged(() => RedeemBarcodeInfoText);
            }
        }

        /// <summary>
        /// Tablets get sizes 20 and 16, phones get 16 and 12.
        /// </summary>
        public int TextSizePrimary => DeviceUtilities.IsTablet() ? 20 : 16;
        public int TextSizeSecoundry => DeviceUtilities.IsTablet() ? 16 : 12;

        public TextStyleEnum TextStyleEnumPrimary => DeviceUtilities.IsTablet() ? TextStyleEnum.Bold : TextStyleEnum.Semibold;
        public TextStyleEnum TextStyleEnumSecoundary => DeviceUtilities.IsTablet() ? TextStyleEnum.Regular : TextStyleEnum.Regular;

        public Color TitleColorPrimary => Color.FromArgb(44, 44, 44);
        public Color TitleColorSecoundry => Color.FromArgb(100, 100, 100);


        public IMvxAsyncCommand InfoCommand => _infoCommand;


        public string ExpirationInformation
        {
            get => _expirationInformation;
            set
            {
                _expirationInformation = value;
                RaisePropertyChanged(() => ExpirationInformation);
            }
        }
    }
}
