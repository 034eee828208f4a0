using System;
using System.Drawing;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Dialog;

namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class ExpandableBarCodeViewModel : CollapseAndExpandViewModel
    {
        private string _barcodeValue;
        public string _redeemBarcodeInfoText = ResourceManagerShared.RedeemInStoreBarCode;
        readonly Lazy<RewardInfoDialogViewModel> _infoDialogViewModelLazy;
        readonly IMvxNavigationService _navigationService;
        readonly IAnalyticsService _analyticsService;
        private IMvxAsyncCommand _infoCommand;
        private string _expirationInformation;

        public string BarcodeValue
        {
            set
            {
                _barcodeValue = GetFormattedBarCode(value);
                RaisePropertyChanged(() => BarcodeValue);
            }
        }

        public string ViewBarCodeText => $"{ResourceManagerShared.ViewBarcodeDisclosureText} ({_barcodeValue})";

        public string RedeemBarcodeInfoText
        {
            get => _redeemBarcodeInfoText;
            set
            {
                _redeemBarcodeInfoText = value;
                RaisePropertyChanged(() => RedeemBarcodeInfoText);
            }
        }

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
